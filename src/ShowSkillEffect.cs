/*
 * Spawns a skill's configured effect objects when enabled. Each Spawn entry fires at once if
 * delayTime is not positive; otherwise Update counts it down and fires it when the timer runs out.
 * Its position comes from BodyTF, the parent Biont or a target point. It is optionally snapped to
 * the ground, then offset in the Biont's local frame scaled by this object's x scale.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class ShowSkillEffect : MonoBehaviour
{
   
    public enum CreatPoint
    {
        Self,
        Target
    }


    [Serializable]
    public class Spawn
    {
        public GameObject [] Objs;
        public float delayTime;
        [NonSerialized]
        public float curDelayTime;
        public bool isOnGround;
        public Vector3 addPointLocalV3;
        public bool isChangeRotate;
        public ShowSkillEffect.CreatPoint startPoint;
        public bool IsFollowBodyTF;

        [KV.VisibilityWithBool("IsFollowBodyTF", true)]
        public Transform BodyTF;
    }
    private Transform thisTF;

    public Spawn [] spawns;

    protected Biont biont;

    private float curFireTime;
    void Start () 
    {
	
	}
    void Awake()
    {
        thisTF = transform;
        biont = GetComponentInParent<Biont>();
    }
     void OnEnable ()
     {
         for (int i = 0; i < spawns.Length; i++)
         {
             if (spawns[i].delayTime > 0)
             {
                 // curDelayTime is not serialized; it is reloaded on each enable, and a positive
                 // value is what marks an entry as pending.
                 spawns[i].curDelayTime = spawns[i].delayTime;
             }
             else
             {
                 SetSpawn(spawns, i);
             }
         }
     }
    void SetCheckDelaySpawn()
    {
        for (int i = 0; i < spawns.Length; i++)
        {
            if (spawns[i].curDelayTime > 0)
            {
                spawns[i].curDelayTime -= Tool.deltaTime;
                // Crossing zero fires the entry once; the timer then stays at or below zero, so
                // the entry waits for the next enable.
                if (spawns[i].curDelayTime <= 0)
                {
                    SetSpawn(spawns, i);
                }
            }
        }
    }
    void SetCheckSkilled()
    {
        curFireTime -= Tool.deltaTime;
        if (curFireTime <= 0)
        {
            gameObject.SetActive(false);
        }
    }
    void SetSpawn(Spawn [] spawns, int index)
    {
        RaycastHit hit;
        Vector3 creatPosV3;
        if (spawns[index].startPoint == CreatPoint.Self)
        {
            if (spawns[index].IsFollowBodyTF)
            {
                creatPosV3 = spawns[index].BodyTF.position;
            }
            else
            {
                creatPosV3 = biont.myTF.position;
            }
            
        }
        else
        {
            creatPosV3 = getTargetPosition();
        }
        
        if (spawns[index].isOnGround)
        {
            // Snapping only happens when scene geometry lies within 100 units below; otherwise the
            // unsnapped point is kept.
            if (Physics.Raycast(creatPosV3, -Vector3.up, out hit, 100f, Data.self.sceneLayerMask))
            {
                creatPosV3 = hit.point;
            }
        }

        // The offset is rotated into the Biont's frame and scaled: an offset (0,0,2) with x scale
        // 1.5 moves 3 units along the Biont's forward.
        creatPosV3 += biont.myTF.TransformDirection(spawns[index].addPointLocalV3 * thisTF.lossyScale.x);

        for (int i = 0; i < spawns[index].Objs.Length; i++)
        {
            GameObject effectObj = Data.self.objectPool.SetSpawn(spawns[index].Objs[i], creatPosV3,
                spawns[index].isChangeRotate ? Quaternion.Euler(biont.myTF.eulerAngles) : Quaternion.identity,null,true);
        }
    }
    private Vector3 getTargetPosition()
    {
        // For a player, the target is a camera corner point chosen by facing (index 2 when looking
        // right, 3 otherwise); for any other Biont it is the player's position.
        if (biont.GetComponent<Player>() != null)
        {
            if (Player.self.isLookRight)
            {
                return CameraMgr.self.getCornersPos()[2];
            }
            else
            {
                return CameraMgr.self.getCornersPos()[3];
            }
        }
        return Player.self.myTF.position;
    }
	// Update is called once per frame
	void Update () 
    {
        SetCheckDelaySpawn();
	}
}
