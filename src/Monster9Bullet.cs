/*
 * A projectile that, each time it is enabled, pitches itself toward FollowC.self, or toward
 * Player.self when there is no FollowC. Each frame it raycasts ahead exactly as far as it will
 * move, then moves forward by that step. A hit on the player layer spawns the optional bom effect
 * from the object pool, deals chapter-scaled damage and hands the bullet back to Pool.
 */
using UnityEngine;

public class Monster9Bullet : MonoBehaviour
{

    private float curang = 0;
    public float attackspeed;
    private Biont obj;
    private Vector3 targetDir;
    public int attackhurtval;
    public bool isnorattRed;
    public int attacksadd;
    public HurtType attacktype;
    public GameObject bom;
    void OnEnable()
    {
        if(FollowC.self)
        {
            obj = FollowC.self;
        }
        else if (Player.self)
        {
            obj = Player.self;
        }

        if (!obj)
            return;
        targetDir = obj.transform.position - transform.position;
        // Vector3.Angle has no sign (0–180), so the sign is restored from whether the target is
        // lower. Example: a target straight along -z at the same height gives 0, which becomes an
        // X rotation of 180.
        curang = Vector3.Angle(targetDir, new Vector3(0f, 0f, -1f));
        if (obj.transform.position.y - transform.position.y < 0)
        {
            curang = -curang;
        }
        transform.localEulerAngles = new Vector3(180 + curang, 0, 0);
    }
    void Update()
    {
        RaycastHit checkobj;
        // The ray length equals this frame's travel, so a fast bullet cannot step past a target
        // between frames. Damage example: attackhurtval 10, attacksadd 2 and chapter level 3 give
        // 16.
        if (Physics.Raycast(transform.position, transform.forward, out checkobj, attackspeed * Tool.deltaTime))
        {
            Transform temptf = checkobj.transform;
            if (temptf.gameObject.layer == Data.self.playerLayer)
            {
                if (bom)
                {
                    Data.self.objectPool.SetSpawn(bom, transform.position, Quaternion.identity);
                }
                temptf.gameObject.GetComponent<Biont>().SetReceiveAttack(attackhurtval + attacksadd * Data.self.GetChapterLv(), Vector3.zero, false, attacktype);
                Pool.SetRecycleOrDestroy(gameObject);

            }
        }
        // This still runs in the same frame after the bullet has been recycled.
        transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);
    
    }
    void onDisable()
    {

    }
    void OnCollisionEnter(Collision collision)
    {

    }
}
