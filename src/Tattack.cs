/*
 * Deals FollowT's hurtval as Red damage to its current enemy target when both exist.
 */
using UnityEngine;

public class Tattack : MonoBehaviour
{
    public void ShootEnemy()
    {
        FollowT tobj= FollowT.self;
        if (tobj&& tobj.enemytar)
        {
            tobj.enemytar.SetReceiveAttack(tobj.hurtval, Vector3.zero, false, HurtType.Red, 0f);
        
        }
    }
}
