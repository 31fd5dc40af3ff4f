/*
 * Moves a bullet each frame along its local -z at the shared BulletSpeed.attackspeed. On any
 * collision it gives any Biont it hit 2 damage with a red flash, then hands itself to
 * Pool.SetRecycleOrDestroy.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {
    float curang =0;


    // Use this for initialization
    void Start () {
	
	}


    void OnEnable() {
       

    }
 
    void Update()
    {
        float bulletspeed = BulletSpeed.attackspeed;
        transform.Translate(-Vector3.forward * bulletspeed * Tool.deltaTime);
    }
    void onDisable() {

    }
    void OnCollisionEnter(Collision collision)
    {
        string temp = collision.gameObject.name;
        MonoBehaviour.print(temp);
        Biont obj = collision.gameObject.GetComponent<Biont>();
        if (obj)
        {
            // The damage is fixed at 2 with no push, no crit and no debuff, whatever fired the
            // bullet.
            obj.SetReceiveAttack(2, Vector3.zero,false, HurtType.Red, 0, HurtEffectType.Normal);
        }
        Pool.SetRecycleOrDestroy(gameObject);
       MonoBehaviour.print(temp);
    }
}
