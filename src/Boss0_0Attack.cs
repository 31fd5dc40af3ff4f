/*
 * Applies one area hit each time the object is enabled. It computes damage scaled by chapter
 * level, shows its knife-light objects, and damages every player-layer collider within
 * AttackDistance. It then spawns hit effects on each target and optionally shakes the screen and
 * plays a sound. Because the work happens in OnEnable, re-enabling the object is what repeats the
 * hit.
 */
using UnityEngine;

public class Boss0_0Attack : MonoBehaviour
{
    public float AttackDistance;
    public Transform[] KnifeLightTFs;
    public GameObject[] attackEnemyEffectObjs;
    public AudioClip attackSpeakACs;
    public int Damage;
    public int DamageAddWithLevel;
    public HurtType hurtType;
    [KV.VisibilityWithEnum("hurtType", true, new int[] { (int)HurtType.Stun, (int)HurtType.Forzen, (int)HurtType.Immobilize })]
    public float DebuffTm;
    public bool IsShackScreen;
    private int CurDamage;
    private Vector3 RevisedAttackPoint;
    void OnEnable()
    {
        RevisedAttackPoint = transform.position;
        // For example, Damage 50 with DamageAddWithLevel 10 at chapter level 3 gives 50 + 10 * 3 =
        // 80. The hit center is the position at enable time.
        CurDamage = Damage + DamageAddWithLevel * Data.self.GetChapterLv();
        SetAttackToEnemy();
    }
    void SetAttackToEnemy()
    {
        for (int j = 0; j < KnifeLightTFs.Length; j++)
        {
            KnifeLightTFs[j].gameObject.SetActive(true);
        }
        Collider[] colliders = Physics.OverlapSphere(RevisedAttackPoint, AttackDistance, Data.self.playerLayerMask);
        foreach (Collider t in colliders)
        {
            // Each collider on playerLayerMask is expected to carry a Biont.
            Biont thisEnemy = t.GetComponent<Biont>();
            // Deals no knockback force and is never a critical hit.
            thisEnemy.SetReceiveAttack(CurDamage, Vector3.zero, false, hurtType, DebuffTm,HurtEffectType.Normal);

            for (int j = 0; j < attackEnemyEffectObjs.Length; j++)
            {
                Data.self.objectPool.SetSpawn(attackEnemyEffectObjs[j], thisEnemy.myTF.position, Quaternion.identity,null,true);
            }
        }
        if (IsShackScreen)
        {
            CameraMgr.self.shakeScreen(ShakeType.shakeType1);
        }
        if (attackSpeakACs != null)
        {
            Data.self.SetPlayEffectAC(attackSpeakACs);
        }
    }
}
