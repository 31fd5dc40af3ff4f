/*
 * Moves a skill bullet along its forward axis and disables it once it leaves the camera's view. It
 * uses the x gap to the camera recorded on enable. On hitting an Enemy or FlyEnemy it deals
 * damage, returns to the pool and spawns a death effect at its position.
 */
using UnityEngine;

public class FlySkillBullet : MonoBehaviour {

    public float moveSpeed;
    public int attackDamage;
    public HurtType hurtt;
    public GameObject deathTF;
    Transform myTF;
    float distanceCamera;

    private void Awake()
    {
        myTF = transform;
    }
    private void OnEnable()
    {
        distanceCamera = Mathf.Abs(myTF.position.x - Camera.main.transform.position.x);
    }
    private void Update()
    {
        if (!Tool.CheckInCamera(myTF, distanceCamera))
        {
            gameObject.SetActive(false);
            return;
        }
        // The speed is multiplied by frame time, so moveSpeed is in units per second.
        myTF.Translate(myTF.forward.normalized * moveSpeed * Tool.deltaTime);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!Tool.CheckInCamera(myTF, distanceCamera)) return;
        if (other.CompareTag("Enemy") || other.CompareTag("FlyEnemy"))
        {
            Biont biont = other.gameObject.GetComponent<Biont>();
            // An unset hurt type is changed to Red on the field itself, so later uses of this
            // pooled instance keep Red.
            if (hurtt == HurtType.NON) hurtt = HurtType.Red;
            biont.SetReceiveAttack(attackDamage, Vector3.zero, false, hurtt);
            Pool.SetRecycleOrDestroy(gameObject);
            gameObject.SetActive(false);
            // The death effect is spawned after the bullet has been disabled, using the position
            // it had when it hit.
            GameObject deathObj=Data.self.objectPool.SetSpawn(deathTF, myTF.position, Quaternion.identity);
        }
    }
}
