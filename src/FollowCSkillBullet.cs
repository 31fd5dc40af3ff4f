/*
 * Drives a pooled skill missile. It first drops straight down by skilldowndis, then accelerates
 * forward while pitching toward FollowC's target, and then homes in on it. OnEnable captures the
 * target, facing and starting pitch. Update runs MoveDown until the drop ends, then each frame
 * runs atshoot and MoveFoward, which uses Missilefix until fixdis of z travel is covered and
 * MoveTotar afterwards. A hit by proximity or trigger spawns an explosion, adds anger to FollowC,
 * applies damage and recycles the missile. FollowC.isskillalready becomes true when the drop ends,
 * on a hit, or when there is no valid target.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class FollowCSkillBullet : MonoBehaviour
{

    private GameObject bulletobj;
    private bool ishaveang;
    private float curang;
    private bool isfinshdown;
    private Vector3 missileBornPos;
    private Transform tf;
    private Biont tarobj;

    private float fixdis;
    private bool isfixover;
    private float scale;
    private float tarAng;
    public int hurtval;
    private int baseHurtval;
    public int attacksadd;
    public float movedownspeed;
    public float skilldowndis;
    public GameObject missileParticle;
    public GameObject missileParticletuowei;
    public GameObject PlaneSkillBomParticle;

    public HurtType hurttype;

    public AudioClip AttackAudioClip;
    void Awake()
    {
        // Captures the inspector damage once, so the level bonus added in OnEnable starts from the
        // same base on every pool reuse instead of accumulating.
        baseHurtval = hurtval;
    }
    void Start()
    {

    }
    private Vector3 dir;
    float leang;
    void OnEnable()
    {
        // All per-flight state is reset here because the same object is reused from the pool.
        leang =0f;
        speeduptime = 0f;
        fixdis = 0f;
        tarAng = 0f;
        // fixdis is 30% of the starting z-distance to the target: a target 20 units away in z
        // gives fixdis 6, so the pitch ramp finishes after 6 units of z travel.
        scale = 0.3f;
        tf = transform;
        curang = 0f;
        ishaveang = false;
        missileBornPos = tf.position;
        isfinshdown = false;
        isfixover = false;
        if (FollowC.self)
        {
            tarobj = FollowC.self.existShootBiont;

            // With no target or an invincible one, the skill is marked ready again and the missile
            // is recycled at once.
            if (!tarobj || tarobj.BeInvincible)
            {
                if (FollowC.self)
                {
                    FollowC.self.isskillalready = true;
                }
                Pool.SetRecycleOrDestroy(this.gameObject);
                return;
            }
            Vector3 tarpos = tarobj.GetShootTarPos();
            // A zero position aborts setup with fixdis still zero and hurtval unchanged;
            // Missilefix then returns early every frame, so the missile flies straight forward
            // without homing.
            if (tarpos == Vector3.zero)
            {
                return;
            }
            dir = Vector3.forward;
            // Facing left turns the missile 180° about Y, and leang keeps that yaw so later euler
            // assignments preserve it.
            if (FollowC.self.istoLeft)
            {
                dir = -dir;
                transform.Rotate (Vector3.up * 180f);
                leang = 180f;
            }

            if (tarobj && !tarobj.isDead)
            {
                fixdis = Mathf.Abs((tarpos.z - tf.position.z) * scale);
                Vector3 temp = tarpos - tf.position;
                // Vector3.Angle is unsigned (0–180), so the height difference sets the sign: a
                // target above gives a negative X rotation, which tilts the nose upward.
                tarAng = Vector3.Angle(temp, dir);
                if (tarpos.y - tf.position.y > 0)
                {
                    tarAng = -tarAng;
                }
            }
            else
            {
                if (FollowC.self.istoLeft)
                {
                    tarAng = 180f;
                }

            }
            missileParticle.SetActive(false);
            missileParticletuowei.SetActive(false);
            // The level comes from the save entry indexed by FollowC's id, truncated to int. For
            // example, base 100, attacksadd 20 and level 3 give 160.
            int _level = (int)Data.self._saveFollowC[FollowC.self.id].level;
            // Each enable sets hurtval to the base value plus level * attacksadd.
            hurtval = baseHurtval + _level * attacksadd;

        }
    }

    void Update()
    {
        // MoveFoward still runs in the same frame after atshoot has recycled the missile.
        if (!isfinshdown)
        {
            MoveDown();
        }
        else
        {
            atshoot();
            MoveFoward();
        }



    }


    private void MoveDown()
    {
        if (!isfinshdown)
        {
            tf.Translate(Vector3.down * movedownspeed * Tool.deltaTime);

            // Both values are truncated to int before comparing. Born at y 10.7 with skilldowndis
            // 3, the drop ends once (int)y <= 7, that is when y falls below 8.
            if ((int)tf.position.y <= (int)missileBornPos.y - skilldowndis)
            {
                // speeduptime is the zero point of the acceleration used in MoveFoward.
                speeduptime = Time.time;
                missileParticle.SetActive(true);
                missileParticletuowei.SetActive(true);
                isfinshdown = true;

                if (FollowC.self)
                {
                    FollowC.self.isskillalready = true;
                }
            }
        }
    }


    private void MoveFoward()
    {
        if (!isfixover)
        {
            Missilefix();
        }
        else
        {
            MoveTotar();
        }

        // Speed grows linearly with the time since the drop ended: with a = 0.5 and 2 s elapsed,
        // it is 0.5 * 100 * 2 = 100 units per second.
        float curspeed = this.a * 100f * (Time.time - speeduptime);
        tf.Translate(Vector3.forward * curspeed * Tool.deltaTime);


    }


    public float a;
    private float speeduptime;
    private void Missilefix()
    {
        // A zero fixdis means no pitch ramp was computed. Returning early avoids the division
        // below and leaves isfixover false.
        if (fixdis == 0f)
        {
            return;
        }

        float b;

        b = tf.position.z;

        // Pitch rises linearly from 0 to tarAng with the share of fixdis covered in z. With fixdis
        // 6 and 3 units travelled, half of tarAng is applied, and leang keeps the yaw.
        tf.localEulerAngles = new Vector3(tarAng * Mathf.Abs(b - missileBornPos.z) / fixdis, leang, 0f);

        if (Mathf.Abs(b - missileBornPos.z) >= Mathf.Abs(fixdis))
        {
            isfixover = true;
        }
    }



    private void MoveTotar()
    {
        // Homing pauses while the target is missing or invincible, and the missile keeps its last
        // heading.
        if (tarobj == null || tarobj.BeInvincible)
        {
            return;
        }

        Vector3 tarpos = tarobj.GetShootTarPos();
        if (tarpos == Vector3.zero)
        {
            return;
        }
        if (tarobj && !tarobj.isDead)
        {
            Vector3 temp = tarpos - tf.position;
            // The angle is measured from whichever z axis points toward the target and then signed
            // by height. The yaw is 0 for a target ahead in +z and leang otherwise.
            if (tarpos.z - tf.position.z > 0)
            {
                curang = Vector3.Angle(temp, Vector3.forward);
            }
            else
            {
                curang = Vector3.Angle(temp, Vector3.back);
            }
            if (tarpos.y - tf.position.y > 0)
            {
                curang = -curang;
            }
            tarAng = curang;
            if (tarpos.z - tf.position.z > 0)
            {
                tf.localEulerAngles = new Vector3(tarAng, 0, 0);
            }
            else
            {
                tf.localEulerAngles = new Vector3(tarAng, leang, 0);
            }
        }
    }

    private void checkbyRay()
    {
        RaycastHit hit;
        if (Physics.Raycast(tf.position, tf.forward, out hit, a * 100f * (Time.time - speeduptime) * Tool.deltaTime))
        {
            Transform  enemyTF =hit.transform;
            if (enemyTF.gameObject.layer == Data.self.enemyLayer)
            {
                bulletobj = Data.self.objectPool.SetSpawn(PlaneSkillBomParticle, transform.position, Quaternion.identity, null,true);
                if (bulletobj)
                {

                    bulletobj.transform.position = transform.position;
                    bulletobj.SetActive(true);

                    if (AttackAudioClip)
                    {
                        SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
                    }
                }
                addAngryValue();
                enemyTF.gameObject.GetComponent<Biont>().SetReceiveAttack(hurtval, new Vector3(0f, 0f, 10f), false, hurttype, 0f);
                Pool.SetRecycleOrDestroy(this.gameObject);
            }
        }
    }

    private void addAngryValue()
    {
        if (FollowC.self)
        {
            FollowC.self.addAngryValue(FollowC.self.angryadd);
        }
    }

    void OnCollisionEnter(Collision collision)
    {

    }

    void OnTriggerEnter(Collider other)
    {

        // The captured tarobj only has to be alive; damage goes to the Biont on the collider that
        // was entered.
        if (other.gameObject.layer == Data.self.enemyLayer)
        {
            if (tarobj && !tarobj.isDead)
            {
                bulletobj = Data.self.objectPool.SetSpawn(PlaneSkillBomParticle, transform.position, Quaternion.identity, null,true);
                if (bulletobj)
                {

                    bulletobj.transform.position = transform.position;
                    bulletobj.SetActive(true);

                    if (AttackAudioClip)
                    {
                        SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
                    }
                }
                addAngryValue();
                other.gameObject.GetComponent<Biont>().SetReceiveAttack(hurtval, new Vector3(0f, 0f, 10f), false, hurttype, 5f);
                Pool.SetRecycleOrDestroy(this.gameObject);

                if (FollowC.self)
                {
                    FollowC.self.isskillalready = true;
                }
                return;
            }
        }
    }

    private void atshoot()
    {

        // A proximity hit needs only to be within 3 units of the target in both z and y, with x
        // ignored, so the missile need not touch a collider.
        if (FollowC.self && FollowC.self.existShootBiont)
        {
            Biont tempar = FollowC.self.existShootBiont;
            Vector3 tarpos = tempar.GetShootTarPos();
            if (tarpos == Vector3.zero)
            {
                return;
            }
          Vector3  temppos = tf.position;
            if (Mathf.Abs(temppos.z - tarpos.z) <= 3)
            {
                if (Mathf.Abs(tf.position.y - tarpos.y) <= 3)
                {
                    bulletobj = Data.self.objectPool.SetSpawn(PlaneSkillBomParticle, transform.position, Quaternion.identity, null,true);
                    if (bulletobj)
                    {

                        bulletobj.transform.position = transform.position;
                        bulletobj.SetActive(true);

                        if (AttackAudioClip)
                        {
                            SoundEffectMgr.self.SetPlayEffectAC(AttackAudioClip);
                        }
                    }
                    addAngryValue();
                    // The replacement is stored in the field, so later pooled uses of this missile
                    // keep HardHurt.
                    if (hurttype == HurtType.NON)
                    {
                        hurttype = HurtType.HardHurt;
                    }
                        tempar.SetReceiveAttack(hurtval, new Vector3(0f, 0f, 10f), false, hurttype, 5f);
                    Pool.SetRecycleOrDestroy(this.gameObject);

                    if (FollowC.self)
                    {
                        FollowC.self.isskillalready = true;
                    }
                }
            }
        }
    }
}
