/*
 * Moves a companion bullet forward each frame and raycasts ahead by the same step length. A hit on
 * the enemy layer within that distance damages the Biont, adds anger to the companion and recycles
 * the bullet.
 */
using System;
using UnityEngine;

public class FollowCNorAttOthersBullet : MonoBehaviour
{
    private Vector3 tarpos;
    private bool isgetpos;
    [NonSerialized]
    public float attackspeed;
    [NonSerialized]
    public int hurtval;

    void Start()
    {
        if (FollowC.self)
        {
            tarpos = FollowC.self.enemytarpos;
        }
    }
    void Update()
    {
        transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);
        RaycastHit hit;
        // The ray starts after the move and checks the stretch just ahead of the new position;
        // hits on other layers do not stop the bullet.
        if (Physics.Raycast(transform.position, transform.forward, out hit, attackspeed * Tool.deltaTime))
        {
            Transform target = hit.transform;
            if (target.gameObject.layer == Data.self.enemyLayer)
            {
                addAngryValue();
                target.gameObject.GetComponent<Biont>().SetReceiveAttack(hurtval, Vector3.zero, false, HurtType.Red, 0,HurtEffectType.Normal);
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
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
