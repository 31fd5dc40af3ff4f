/*
 * Flies a pooled bullet to a ground point ahead in the player's facing direction and spawns
 * DeadEffect when it enters the scene layer. On enable, a callback passed to Tool.SetCoroutine
 * picks the starting speed and calls SetMove. SetMove computes the target and starts either the
 * steering coroutine Shoot (isUseReal) or the two-stage DOTween arc PathMove, then schedules
 * recycling. SpawnBullet can override MoveSpeed and MoveDistanceZ through SetCtrolMove.
 */
using UnityEngine;
using System.Collections;
using DG;
using DG.Tweening;
using KV;
public class FollowTSkillBullet : MonoBehaviour
{

    public GameObject DeadEffect;
    private Transform MyTF;

    private Vector3 tarPos;
    private float DistanceToTarget;
    public float MoveSpeed;
    public float MoveDistanceZ;

    [VisibilityWithBool("isUseReal", false)]
    public float MoveTm;
    [VisibilityWithBool("isUseReal", false)]
    public float MoveDistanceY;
    private bool isMove = true;
    public bool isUseReal;
    public bool isHaveSpeedAdd;
    private float tempSpeed;
    public AudioClip DeadAudioClip;
    void Awake()
    {
        MyTF = transform;  
    }

    void OnEnable()
    {
        Tool.SetCoroutine(this, () =>
        {
            // With isHaveSpeedAdd, speed starts at 10 and Update adds 80 per second until it
            // reaches MoveSpeed, so a MoveSpeed of 50 is reached after 0.5 s.
            if (!isHaveSpeedAdd)
            {
                tempSpeed = MoveSpeed;
            }
            else
            {
                tempSpeed =10f;
            }
            SetMove();
        });
    }


    IEnumerator Shoot()
    {
        while(isMove)
        {
            Vector3 targetPos = tarPos;
                 MyTF.LookAt(targetPos);
                 // The upward offset shrinks with the remaining distance: 45° at full distance
                 // (clamped to 42°), 22.5° halfway and 0 at the target. The path therefore arcs up
                 // and then descends.
                 float angle = Mathf.Min(1f, Vector3.Distance(MyTF.position, targetPos) / DistanceToTarget) * 45;
                 MyTF.rotation *= Quaternion.Euler(Mathf.Clamp(-angle, -42f, 42f), 0f, 0f);
                  float currentDist = Vector3.Distance(MyTF.position, tarPos);
                     if (currentDist < 0.5f)
                     {
                         isMove = false;
                     }
                       // The step is capped at the remaining distance so the bullet does not
                       // overshoot tarPos.
                       MyTF.Translate(Vector3.forward * Mathf.Min(tempSpeed * Time.deltaTime, currentDist));
                       yield return null;
        }
      
  
    }

    private void PathMove()
    {
        // Rises by MoveDistanceY over the first half of MoveTm with ease-out, then falls to
        // tarPos.y with ease-in, while z tweens to tarPos.z over the full MoveTm.
        MyTF.DOMoveY(MyTF.position.y + MoveDistanceY, MoveTm / 2).SetEase(Ease.OutQuad).OnComplete(() => {

            MyTF.DOMoveY(tarPos.y, MoveTm / 2).SetEase(Ease.InQuad);

        });
        MyTF.DOMoveZ(tarPos.z, MoveTm);
    }

	void Start () 
    {
	
	}
	
	
	void Update ()
    {
        if (tempSpeed<MoveSpeed)
        {
            tempSpeed += 80f * Time.deltaTime;
        }
	}

    void OnTriggerEnter(Collider other)
    {
        // Only the scene layer ends the flight; the effect spawns at the bullet's current
        // position.
        if (other.gameObject.layer == Data.self.sceneLayer)
        {
            Data.self.objectPool.SetSpawn(DeadEffect, MyTF.position, Quaternion.identity,null,true);
            Pool.SetRecycleOrDestroy(this.gameObject);
            if (DeadAudioClip)
            {
                SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
            }
        }
    }

    public void SetCtrolMove(float speed,float moveZ)
    {
        MoveSpeed = speed;
        MoveDistanceZ = moveZ;
    }
    public void SetMove()
    {
        tarPos = MyTF.position;

        RaycastHit hit;
        // Target y is the ground hit within 300 units below, or 20 units lower if none is found.
        // Target z is MoveDistanceZ in the player's facing direction, and x is unchanged.
        if (Physics.Raycast(MyTF.position, -Vector3.up, out  hit, 300f, Data.self.sceneLayerMask))
        {
            tarPos.y = hit.point.y ;
        }
        else
        {
            tarPos.y = tarPos.y - 20f;
        }
        tarPos.z = tarPos.z + (Player.self.isLookRight ? MoveDistanceZ : -MoveDistanceZ);
        isMove = true;
        // Must be set before Shoot starts, since the pitch formula divides by it.
        DistanceToTarget = Vector3.Distance(MyTF.position, tarPos);
        if (isUseReal)
        {
            StartCoroutine(Shoot());
        }
        else
        {
            PathMove();

        }
        // Recycling is scheduled with a 3f delay whether or not the target has been reached.
        Tool.SetCoroutine(this, () =>
        {
            Pool.SetRecycleOrDestroy(this.gameObject);
        }, 3f);
    }
}
