/*
 * Fires one pooled bullet for each GroundAttacks entry, in order, then stays idle until it is
 * enabled again. OnEnable resets the sequence, so the first shot comes AttackPreTm seconds after
 * enabling and each later shot comes the previous entry's nextAttackTm seconds after it.
 */
using UnityEngine;

public class BossGroundAttack : MonoBehaviour {

    [System.Serializable]
    public class AttackArea
    {
        public GameObject BulletObj;
        public float minAttackAngle;
        public float maxAttackAngle;
        public float nonAttackAngle;
        public int attackNum;
        public float nextAttackTm;
    }

    public Transform fireEffect;
    public AttackArea[] GroundAttacks;
    public Transform AttackPoint;

    Vector3 creatAngle;
    float attackInterValTm;
    public float AttackPreTm;
    int curAttackI = 0;

    private void OnEnable()
    {
        attackInterValTm = AttackPreTm;
        curAttackI = 0;
    }
    private void Update()
    {
        // The countdown only goes down in the else branch, so the shot waits until the frame after
        // the timer reaches zero.
        if (attackInterValTm <= 0)
        {
            if (curAttackI < GroundAttacks.Length)
            {
                // The random pitch in degrees is added to AttackPoint's rotation around x; for
                // example, min 10 and max 30 aims between 10 and 30 degrees off the point's own
                // facing.
                float angle = Random.Range(GroundAttacks[curAttackI].minAttackAngle, GroundAttacks[curAttackI].maxAttackAngle);
                creatAngle = new Vector3(angle, 0, 0);
                GameObject objBullet = Data.self.objectPool.SetSpawn(GroundAttacks[curAttackI].BulletObj, AttackPoint.position, Quaternion.Euler(AttackPoint.eulerAngles + creatAngle));
                // The delay belongs to the entry just fired; once the last entry has fired, the
                // timer counts down but nothing more fires.
                attackInterValTm = GroundAttacks[curAttackI].nextAttackTm;
                curAttackI += 1;
            }
        }
        else
        {
            attackInterValTm -= Tool.deltaTime;
        }
    }
    private void OnDisable()
    {

    }
}
