/*
 * Drives a pooled player bullet along its BulletMovePath. It starts from the fly player's x with
 * that player's current damage and hits enemies only while inside the camera's view. On a hit it
 * adds anger to the fly player, spawns a hit effect, deals damage and returns itself to the pool.
 * OnDisable puts back the rotations recorded in Awake, so a reused instance starts from its first
 * orientation.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class FlyShootBullet : MonoBehaviour
{
    public Transform bulletTF;
    public GameObject DeadEffect;
    public HurtType hurtt;
    public int attackDamage;
    public BulletMovePath movePath;
    Transform thisTF;
    float distanceCamera;
    Vector3 dir;
    Quaternion localRotation;
    Vector3 eulerAngles;

    private void Awake()
    {
        thisTF = transform;
        // These rotations are recorded once in Awake and restored on each disable.
        localRotation = bulletTF.localRotation;
        eulerAngles = thisTF.eulerAngles;
    }
    private void OnEnable()
    {
        FollowC flyshoot=FollowC.self;
        if (flyshoot)
        {
            // Damage is refreshed from FollowC on every spawn. The X snap below also needs
            // FollowC.
            attackDamage = flyshoot.GetDamage();
        }

        movePath.SetStartMove(thisTF, null);
        if (flyshoot) thisTF.position = new Vector3(flyshoot.myTF.position.x, thisTF.position.y, thisTF.position.z);
        // The x gap to the camera is fixed at spawn and later serves as the depth for the in-view
        // test.
        distanceCamera = Mathf.Abs(thisTF.position.x - Camera.main.transform.position.x);
    }
    void OnDisable()
    {
        if (bulletTF)
        {
            bulletTF.localRotation = localRotation;
        }
        thisTF.eulerAngles = eulerAngles;
    }

    void Update()
    {
        if (movePath != null)
        {
            movePath.Update();
        }
    }
    bool CheckOutCamera()
    {
        if (Tool.CheckIsOutOfCamera(thisTF, 1))
        {
            return false;
        }
        return true;
    }
    void addAngryValue()
   {
        if(FollowC.self)
        {
            FollowC.self.addAngryValue(FollowC.self.angryadd);
        }
   }
    private void OnTriggerEnter(Collider other)
    {
        // Hits outside the view are ignored, so bullets cannot damage enemies off-screen.
        if (!Tool.CheckInCamera(thisTF, distanceCamera)) return;
        if (other.CompareTag("Enemy")||other.CompareTag("FlyEnemy"))
        {
            // Enemy and FlyEnemy colliders are expected to carry an ObjectBase; AddBulletEffect
            // also reads it.
            ObjectBase biont = other.gameObject.GetComponent<ObjectBase>();
            addAngryValue();
            AddBulletEffect(biont);
            // An unset (NON) hurt type is turned into Red permanently, so the pooled instance keeps Red
            // after this.
            if (hurtt == HurtType.NON) hurtt = HurtType.Red;
            biont.SetReceiveAttack(attackDamage, Vector3.zero, false, hurtt);
            Pool.SetRecycleOrDestroy(gameObject);
            gameObject.SetActive(false);
        }
    }
    void AddBulletEffect(Biont tfobj)
    {
        if (DeadEffect)
        {
            Vector3 position = thisTF.position;
            // The effect appears at the target's chosen damage point, not at the bullet's own
            // position.
            position = tfobj.GetComponent<ObjectBase>().GetDamagePosition(thisTF.position);
            GameObject newObjEffect = Data.self.objectPool.SetSpawn(DeadEffect, position, Quaternion.identity);
            newObjEffect.SetActive(true);
        }
    }
}
