/*
 * Each time the object is enabled, restarts every assigned muzzle-flash particle and spawns one
 * bullet from the pool at each of FollowC's shoot points, playing the attack sound once per
 * spawned bullet.
 */
using UnityEngine;

public class FollowCNormalAttack : MonoBehaviour
{
    private int curNum;
    public GameObject bullet;
    public GameObject[] gunflower;
    protected Biont biont;
    public AudioClip AttackAudioClip;
    private Transform tf;
    void Awake()
    {
        biont = GetComponentInParent<Biont>();
    }
    void OnEnable()
    {
        for (int i = 0; i < gunflower.Length; i++)
        {
            if (gunflower[i])
            {
                // Deactivating and then reactivating re-runs the effect object's disable and
                // enable callbacks before Play is called.
                gunflower[i].SetActive(false);
                gunflower[i].SetActive(true);
                gunflower[i].GetComponent<ParticleSystem>().Play();
            }
        }

        if (FollowC.self)
        {
            for (int i = 0; i < FollowC.self.shootpoint.Length; i++)
            {
                // Null shoot point entries are skipped, and FollowC.self is checked again on every
                // pass.
                if (FollowC.self && FollowC.self.shootpoint[i])
                {
                    GameObject attackObj = Data.self.objectPool.SetSpawn(bullet, FollowC.self.shootpoint[i].transform.position, Quaternion.identity,null,true);  
                    attackObj.SetActive(true);
                    Data.self.SetPlayEffectAC(AttackAudioClip);
                }
            }
        }

    }
}
