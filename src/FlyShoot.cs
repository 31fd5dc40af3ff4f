/*
 * Fires volleys from every FirePoint. Each volley picks one weighted-random bullet type per point
 * and places it at a jittered spot. The first volley comes after delayTm, later ones every
 * CurFireCD seconds, and the attack sound plays once per volley. In second-shoot mode, each run of
 * SecondShootNum volleys is followed by a pause of SecondShootIntervalTm.
 */
using UnityEngine;
using System;
using KV;

public class FlyShoot : MonoBehaviour
{
	[Serializable]
	public class BulletType
	{
		public GameObject BulletObj;
		[Range(0,1)]
		public float creatMutiple;
		public bool isCanTitle;
		public float titleAngle;
		public TiltType titleType;
	}

    public enum TiltType
    {
		Normal,
		Special
    }

    public BulletType[] Bullets;
	public Transform[] FirePoint;
    private Transform myTF;

    public float bulletCreatRadius;
	/// <summary>
	/// Width of the outer band where tiltable bullets are tilted; plain bullets stay inside radius
	/// minus this value.
	/// </summary>
	public float bulletCreatTitleHeigh;
    [NonSerialized]
	public int CurBulletNumber;
    public float CurFireCD=0.05f;
    public float delayTm;

    public bool IsSecondShootType;
    [VisibilityWithBool("IsSecondShootType", true)]
    public int SecondShootNum;
    [VisibilityWithBool("IsSecondShootType", true)]
    public float SecondShootIntervalTm;
    float CurSecondIntervalTm;
    int CurSecondShootNum;
    float tempFireCd;
    public AudioClip AttackAudioClip;
	void Awake () {
        myTF = transform;
	}
    void OnEnable()
    {
        tempFireCd = delayTm;
        CurSecondIntervalTm = 0;
        CurSecondShootNum = 0;
    }
	// Update is called once per frame
	void Update () {
        if (IsSecondShootType)
        {
            // Once the volley count reaches its limit, the pause starts and the count resets. For
            // example, with 3 volleys, a 0.05 s cooldown and a 1 s pause, three quick volleys are
            // followed by a one-second gap.
            if(CurSecondShootNum >= SecondShootNum)
            {
                CurSecondIntervalTm = SecondShootIntervalTm;
                CurSecondShootNum = 0;
            }
            if (CurSecondIntervalTm > 0)
            {
                CurSecondIntervalTm -= Tool.deltaTime;
            }
        }
        // The cooldown keeps falling during a pause, so the first volley after the pause fires at
        // once.
        tempFireCd -= Tool.deltaTime;
		if(tempFireCd <= 0 && CurSecondIntervalTm<=0 ){
            Data.self.SetPlayEffectAC(AttackAudioClip);
			tempFireCd = CurFireCD;
			for(int i = 0; i < FirePoint.Length; i++)
			{
				creatBullet(getBulletType(), FirePoint[i]);
			}
			CurSecondShootNum ++;
		}
	}
	void creatBullet(int num,Transform oriPos)
	{ 
		Vector3 creatPos;
		Vector3 titleAngle=Vector3.zero;
		if(!Bullets[num].isCanTitle){
			// For example, radius 2 and band 0.5 limit plain bullets to a ±1.5 square around the
			// fire point.
			float limitIG = bulletCreatRadius - bulletCreatTitleHeigh ;
			creatPos = new Vector3(UnityEngine.Random.Range(oriPos.position.x - limitIG, oriPos.position.x + limitIG),
								UnityEngine.Random.Range(oriPos.position.y - limitIG, oriPos.position.y + limitIG), oriPos.position.z);
		}else{

			creatPos = new Vector3(UnityEngine.Random.Range(oriPos.position.x - bulletCreatRadius, oriPos.position.x + bulletCreatRadius),
								UnityEngine.Random.Range(oriPos.position.y - bulletCreatRadius, oriPos.position.y + bulletCreatRadius), oriPos.position.z);
			// Only spawns in the outer band tilt: with radius 2 and band 0.5 that means |dy| ≥
			// 1.5. Spawns above the point tilt by +titleAngle around x and spawns below tilt by
			// the negative.
			if (Mathf.Abs (creatPos.y - oriPos.position.y) >= bulletCreatRadius - bulletCreatTitleHeigh ) {
				if (creatPos.y > oriPos.position.y) {
					titleAngle = new Vector3 (Bullets [num].titleAngle, 0, 0);
				} else {
					titleAngle = new Vector3 (-Bullets [num].titleAngle, 0, 0);
				}
			} else {
				titleAngle = Vector3.zero;
			}
		}
        GameObject newObj=Data.self.objectPool.SetSpawn(Bullets[num].BulletObj, creatPos, Quaternion.Euler(titleAngle));
        if(newObj.GetComponent<FlyBullet0>())
        {
            if (titleAngle.x != 0)
            {
                // Value 0 is Normal, so Normal bullets get no angle correction, while Special
                // bullets receive the reverse of their tilt.
                if ((int)Bullets[num].titleType == 0)
                {
                    newObj.GetComponent<FlyBullet0>().setAngle(Vector3.zero);
                }
                else
                {
                    newObj.GetComponent<FlyBullet0>().setAngle(-titleAngle);
                }
            }
            else
            {
                newObj.GetComponent<FlyBullet0>().setAngle(Vector3.zero);
            }
        }
	}
	/// <summary>
	/// Picks a type by cumulative weights: with weights 0.2, 0.5 and 0.3 and a roll of 0.6, the
	/// roll passes index 0 (leaving 0.4) and lands on index 1. A roll that passes every weight
	/// returns 0.
	/// </summary>
	int getBulletType(){
		float tempRadom = UnityEngine.Random.Range(0f,1f);
		for(int i = 0; i < Bullets.Length;i++){
			if(Bullets[i].creatMutiple >= tempRadom){
				return i;
			}else{
				tempRadom -= Bullets[i].creatMutiple;
			}
		}
        return 0;
	}
    void OnDisable()
    {

    }
}
