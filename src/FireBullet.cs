/*
 * Deals repeated area damage in front of the player while the parent Biont stays in its Attack
 * animation state. The first Update after enabling rolls a damage value and hits every enemy
 * collider near the player's body center that lies on the facing side. It then waits FireCd
 * seconds before hitting again. The attack clip replays each time its length has counted down, and
 * the object deactivates itself, stopping the sound, once the animation leaves Attack.
 */
using UnityEngine;

public class FireBullet : MonoBehaviour
{
    public float AttackDistance;
    public HurtType CurHurtType;
    public float debuffTm;
    public float FireCd;
    public AudioClip AttackAudio;
    [System.NonSerialized]
    public int curAttack;
    
    private bool isReceiveFireAttack;
    private float CurReceiveFireAttackTm;


    private float AudioLength;
    private float tempAudioLength;

    private Biont MyBiont;

    void Awake()
    {
        MyBiont = GetComponentInParent<Biont>();
        AudioLength = AttackAudio.length;
    }

    void OnEnable()
    {
        isReceiveFireAttack = false;
        CurReceiveFireAttackTm = 0;
        tempAudioLength = 0;
    }


    void Update()
    {
        if (!isReceiveFireAttack)
        {
            CurReceiveFireAttackTm = FireCd;
            isReceiveFireAttack = true;
            // Damage is the player's attack scaled by a random factor between the current
            // character's min and max damage percent, then truncated. With attack 100 and percents
            // 0.8 and 1.2 the result lies between 80 and 120. Any roll above the base attack is
            // passed on as a critical hit.
            curAttack = (int)Random.Range(Player.self.curAttack * Data.self.PlayerPropertys[Data.self.curPlayerI].MinDamagePercent, Player.self.curAttack * Data.self.PlayerPropertys[Data.self.curPlayerI].MaxDamagePercent);
            Collider[] chis =
                Physics.OverlapSphere(Player.self.bodyCenterV3, AttackDistance, Data.self.enemyLayerMask);
            foreach (Collider chi in chis)
            {
                Biont curBiont = chi.GetComponent<Biont>();
                if (IsFront(curBiont.getbodyCenterV3()))
                {
                    curBiont.SetReceiveAttack(curAttack, Vector3.zero, curAttack > Player.self.curAttack, CurHurtType, debuffTm);
                    Player.self.SetAddAngle();
                }
            }
        }

        if (isReceiveFireAttack)
        {
            if (CurReceiveFireAttackTm > 0)
            {
                CurReceiveFireAttackTm -= Tool.deltaTime;
            }
            else
            {
                isReceiveFireAttack = false;
            }
        }
        if (AttackAudio != null)
        {
            PlayAudio();
        }

        if (!MyBiont.curAnimatorStateInfo.IsName("Attack"))
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Front means the player's facing side along z. An enemy at exactly the player's z counts as
    /// in front for both facings.
    /// </summary>
    bool IsFront(Vector3 v3)
    {
        if (Player.self.isLookRight)
        {
            return v3.z >= Player.self.bodyCenterV3.z;
        }
        else
        {
            return v3.z <= Player.self.bodyCenterV3.z;
        }
    }

    private void PlayAudio()
    {
        if (tempAudioLength <= 0)
        {
            tempAudioLength = AttackAudio.length;
            SoundEffectMgr.self.SetPlaySpeakAC(AttackAudio);
        }
        else
        {
            tempAudioLength -= Tool.deltaTime;
        }
        
    }

    void OnDisable()
    {
        SoundEffectMgr.self.SetStopSpeakAC();
    }
}
