/*
 * On enable, plays the attack sound and the explosion particle, then spawns one skill bullet from
 * the pool at skillpoint and activates it.
 */
using UnityEngine;

public class FollowTSkill : MonoBehaviour
{

    public GameObject bullet;
    public GameObject skillpoint;

    private bool isfinshdown;
    private GameObject bulletobj;
    public GameObject baozhaparticle;
    public AudioClip AttackAudioClip;
    void OnEnable()
    {
        isfinshdown = false;
        Data.self.SetPlayEffectAC(AttackAudioClip);
        baozhaparticle.SetActive(true);
        baozhaparticle.GetComponent<ParticleSystem>().Play();

        bulletobj = Data.self.objectPool.SetSpawn(bullet, skillpoint.transform.position, Quaternion.identity,null,true);
        bulletobj.SetActive(true);
        
    }

    void Update()
    {

    }
}
