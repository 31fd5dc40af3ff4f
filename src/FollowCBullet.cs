/*
 * Moves a companion bullet forward and resolves its hit by distance to the companion's current
 * shot target instead of physics contact. On enable it rolls damage from the companion's base
 * damage and the damage spread table, then pitches itself toward the target's shoot position. Each
 * frame it checks whether it is within the target capsule's radius in y and z; a hit adds anger to
 * the companion, spawns an impact effect, deals damage and recycles the bullet.
 */
using System;
using UnityEngine;

public class FollowCBullet : MonoBehaviour
{
    private Vector3 tarpos;
    private bool isgetpos;
    public float attackspeed;
    public int hurtval;
    private Transform tf;
    public GameObject bulleteffect;
    public HurtType hurtt = HurtType.Red;
    void Start()
    {
        if (FollowC.self)
        {
            tarpos = FollowC.self.enemytarpos;
        }
    }
    void Awake()
    {
        tf = transform;
    }
    private Vector3 dir;
    private float tarang;
    void OnEnable()
    {
        if(FollowC.self){
            hurtval = FollowC.self.GetDamage();
            // For example, damage 40 with a spread of 0.8 to 1.25 gives a value between 32 and 50,
            // truncated to an int.
            hurtval = (int)UnityEngine.Random.Range(hurtval* Data.self.FollowCPropertys[Data.self.curFollowCI].MinDamagePercent, hurtval*Data.self.FollowCPropertys[Data.self.curFollowCI].MaxDamagePercent);
        }

		dir = Vector3.forward;
        if (!settarang())
        {
            return;
        }
        // Left unrotated when no aim angle can be computed.
        tf.localEulerAngles = new Vector3(tarang, 0, 0);
    }

    private bool settarang()
    {
        if (!FollowC.self)
        {
            return false;
        }
        Biont tfobj = FollowC.self.existShootBiont;
        if (!tfobj)
        {
            return false;
        }
        Vector3 tgpos = tfobj.GetShootTarPos();
        // A zero position is treated as having no valid target.
        if (tgpos == Vector3.zero)
        {
            return false;
        }
        if (tfobj && !tfobj.isDead && FollowC.self.shootpoint[0])
        {
            Vector3 tcdir = (tgpos - FollowC.self.shootpoint[0].transform.position);
            // Vector3.Angle is unsigned, so the sign comes from whether the target is above the
            // shoot point; a negative x rotation tilts forward upward.
            tarang = Vector3.Angle(tcdir, dir);
            if (tgpos.y - FollowC.self.shootpoint[0].transform.position.y > 0)
            {
                tarang = -tarang;
            }
        }
        else
        {
            return false;
        }
        return true;
    }
    void Update()
    {
        base.transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);
        atshoot();
    }

    private void atshoot()
    {
        if (FollowC.self && FollowC.self.existShootBiont != null)
        {
            Biont tfobj = FollowC.self.existShootBiont;
            Vector3 tgpos = tfobj.GetShootTarPos();
            if (tgpos == Vector3.zero)
            {
                return;
            }
            Vector3 tzpos = tf.position;
            // The hit test ignores x: it counts when both the z gap and the y gap are within the
            // capsule radius, e.g. radius 1 with 0.6 in each passes.
            if (Mathf.Abs(tzpos.z - tgpos.z) <= tfobj.GetCapsuleCollider().radius)
            {
                if (Mathf.Abs(tf.position.y - tgpos.y) <= tfobj.GetCapsuleCollider().radius)
                {
                    addAngryValue();
                    addbulleteffect(tfobj);
                    if (hurtt == HurtType.NON)
                    {
                        hurtt = HurtType.Red;
                    }
                    tfobj.SetReceiveAttack(hurtval, Vector3.zero, false, hurtt, 0, HurtEffectType.Normal);
                    Pool.SetRecycleOrDestroy(gameObject);
                }
            }
        }
    }

    private void addbulleteffect(Biont tfobj)
    {
        if (!tfobj)
        {
            return;
        }
        Vector3 tgpos = tfobj.GetShootTarPos();
        if (tgpos == Vector3.zero)
        {
            return;
        }
        if (bulleteffect)
        {
            Vector3 tempvec = tgpos;
            GameObject go = Data.self.objectPool.SetSpawn(bulleteffect, tempvec, Quaternion.identity, null, true);

            if (go)
            {
                go.SetActive(true);
            }
        }
    }

    void onDisable()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
    }

    private void addAngryValue()
    {
        if (FollowC.self)
        {
            FollowC.self.addAngryValue(FollowC.self.angryadd);
        }
    }

}
