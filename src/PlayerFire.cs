/*
 * Fires pooled bullets on a cooldown. Update counts tempFireCd down by Tool.deltaTime. When it
 * reaches zero, it plays the attack sound, resets it to CurFireCD and spawns either one bullet of
 * each configured type at its own Point or one weighted-random type at FirePoint. In two-stage
 * mode, every SecondShootNum shots start a pause of SecondShootIntervalTm that blocks firing.
 * creatBullet scatters each spawn inside a square around its point and may tilt bullets that land
 * near the top or bottom edge.
 */
using UnityEngine;
using System;

public class PlayerFire : MonoBehaviour {
	    public bool isMoreBulletCreat;
    public BulletType[] Bullets;
    public Transform FirePoint;
    private Transform myTF;
    private int WeaponI;

    public float bulletCreatRadius;
    public float bulletCreatTitleHeigh;
    [NonSerialized]
    public int CurBulletNumber;

    public float delayTm = 0.0f;

    public bool IsSecondShootType = false;//两段攻击模式
    [KV.VisibilityWithBool("IsSecondShootType", true)]
    public int SecondShootNum;
    [KV.VisibilityWithBool("IsSecondShootType", true)]
    public float SecondShootIntervalTm;
    /// <summary>
    /// Remaining pause time and shots fired since the last pause; OnEnable zeroes both, so a
    /// re-enabled shooter starts without a pause.
    /// </summary>
    float CurSecondIntervalTm = 0f;
    int CurSecondShootNum = 0;

    [Serializable]
    public class BulletType
    {
        public GameObject BulletObj;
        public Transform Point;
        /// <summary>
        /// Selection weight read by getBulletType; the weights of all entries are meant to add up
        /// to 1.
        /// </summary>
        [Range(0, 1)]
        public float creatMutiple;
       public bool isCanTitle;
        public float titleAngle;
        public TiltType titleType;
    }
    public enum TiltType
    {
        Normal,
        Special,
    }
	public float CurFireCD = 0.05f;
    private float tempFireCd;

    public AudioClip AttackAudioClip;
	
	void Awake () {
        myTF = transform;
	}

    void OnEnable()
    {
        // The first shot after enabling waits delayTm instead of CurFireCD.
        tempFireCd = delayTm;
        
        CurSecondIntervalTm = 0f;
        CurSecondShootNum = 0;
    }
	void Update () {
        if (IsSecondShootType)
        {
            // Example with SecondShootNum 3: three shots raise the counter to 3, and the next
            // frame starts the pause and clears the counter.
            if (CurSecondShootNum >= SecondShootNum)
            {
                CurSecondIntervalTm = SecondShootIntervalTm;
                CurSecondShootNum = 0;
            }

            if (CurSecondIntervalTm > 0)
            {
                CurSecondIntervalTm -= Tool.deltaTime;
            }
        }

		tempFireCd -= Tool.deltaTime;
        // Firing needs both the cooldown and any two-stage pause to have run out.
        if (tempFireCd <= 0 && CurSecondIntervalTm <= 0)
        {
            Data.self.SetPlayEffectAC(AttackAudioClip);
			tempFireCd = CurFireCD;
            
            if (isMoreBulletCreat)
            {
                for (int i = 0; i < Bullets.Length; i++)
                {
                    creatBullet(i, Bullets[i].Point);
                }
            }
            else
            {
                creatBullet(getBulletType(), FirePoint);
            }

            CurSecondShootNum++;
        }
	}
    /// <summary>
    /// Spawns one bullet of type num near oriPos, randomizing x and y within a square and keeping
    /// z.
    /// </summary>
    void creatBullet(int num,Transform oriPos)
    {
        Vector3 creatPoint;
        float chu;
        Vector3 angle = Vector3.zero;
        if (!Bullets[num].isCanTitle)
        {
            // Non-tilting bullets use a narrower square, radius minus tilt height. Example: radius
            // 1 and tilt height 0.3 give offsets within ±0.7.
            chu = bulletCreatRadius - bulletCreatTitleHeigh;
            creatPoint = new Vector3(UnityEngine.Random.Range(oriPos.position.x - chu, oriPos.position.x + chu), UnityEngine.Random.Range(oriPos.position.y - chu, oriPos.position.y + chu), oriPos.position.z);
        }
        else
        {
            creatPoint = new Vector3(UnityEngine.Random.Range(oriPos.position.x - bulletCreatRadius, oriPos.position.x + bulletCreatRadius), UnityEngine.Random.Range(oriPos.position.y - bulletCreatRadius, oriPos.position.y + bulletCreatRadius), oriPos.position.z);
            // With the same numbers, a tilting bullet at y offset 0.8 gets +titleAngle, one at
            // -0.75 gets -titleAngle, and one at 0.5 gets no tilt.
            if (Mathf.Abs(creatPoint.y - oriPos.position.y) >= bulletCreatRadius - bulletCreatTitleHeigh)
            {
                if (creatPoint.y > oriPos.position.y)
                {
                    angle = new Vector3(Bullets[num].titleAngle, 0, 0);
                }
                else
                {
                    angle = new Vector3(-Bullets[num].titleAngle, 0, 0);
                }
            }
            else
            {
                angle = Vector3.zero;
            }
        }
        // The bullet's rotation is the fire point's rotation plus the tilt about x.
        GameObject temp = Data.self.objectPool.SetSpawn(Bullets[num].BulletObj, creatPoint, Quaternion.Euler(oriPos.eulerAngles+angle));
        if (temp.GetComponent<FlyBullet0>())
        {
            // FlyBullet0 receives the negated tilt only for Special tilt type; Normal or untilted
            // bullets get zero.
            if (angle.x != 0)
            {
                if (Bullets[num].titleType == TiltType.Normal)
                {
                    temp.GetComponent<FlyBullet0>().setAngle(Vector3.zero);
                }
                else
                {
                    temp.GetComponent<FlyBullet0>().setAngle(-angle);
                }
            }
            else
            {
                temp.GetComponent<FlyBullet0>().setAngle(Vector3.zero);
            }
        }
    }
    /// <summary>
    /// Picks an index by walking cumulative weights. Example weights 0.5, 0.3, 0.2 and roll 0.65:
    /// 0.5 &lt; 0.65 leaves 0.15, then 0.3 ≥ 0.15 returns 1. If the weights sum below the roll, it
    /// returns 0.
    /// </summary>
    int getBulletType()
    {
        float tempF = UnityEngine.Random.Range(0f, 1f);
        for (int i = 0; i < Bullets.Length; i++)
        {
            if (Bullets[i].creatMutiple >= tempF)
            {
                return i;
            }
            else
            {
                tempF -= Bullets[i].creatMutiple;
            }
        }
        return 0;
    }


    void OnDisable()
    {
    }
	
}
