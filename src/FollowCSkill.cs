/*
 * On enable, spawns one skill bullet from the pool at skillpoint and activates it if the pool
 * returned an object.
 */
using UnityEngine;

public class FollowCSkill : MonoBehaviour
{
    public GameObject bullet;
    public Transform skillpoint;
    private GameObject bulletobj;
    void OnEnable()
    {
       bulletobj = Data.self.objectPool.SetSpawn(bullet, skillpoint.position, Quaternion.identity,null,true);
        if (bulletobj)
        {
            bulletobj.SetActive(true);
        }
    }
}
