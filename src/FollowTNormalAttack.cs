/*
 * Each time the object is enabled, spawns one bullet from the pool at FollowT's shoot point and
 * activates it. The parent Biont is cached in Awake.
 */
using UnityEngine;

public class FollowTNormalAttack : MonoBehaviour
{
    private int curNum;
    public GameObject bullet;
    protected Biont biont;
    // Use this for initialization

     void Awake()
    {
        biont = GetComponentInParent<Biont>();
    }
     void OnEnable()
    {

        GameObject attackObj = Data.self.objectPool.SetSpawn(bullet, FollowT.self.shootpoint.transform.position, Quaternion.identity,null,true);
        attackObj.SetActive(true);
    }
}
