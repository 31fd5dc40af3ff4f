/*
 * Public callbacks that act on the Enemy component of this object's parent: melee damage, spawning
 * a thrown bullet, revealing the body on entrance, and playing walk sounds.
 */
using UnityEngine;

public class nomalAttackEve : MonoBehaviour {

	public AudioClip AttackAudioClip;

	public AudioClip WalkAudioClip;

    public GameObject bullet;
    public Transform bulletpos;

    /// <summary>
    /// Plays the attack clip and restarts the wave effect by toggling it off and on. Returns the
    /// parent's Enemy, or null if the parent has none.
    /// </summary>
    private Enemy docom()
    {
		Data.self.SetPlayEffectAC (AttackAudioClip);
        Enemy curenemy = transform.parent.gameObject.GetComponent<Enemy>();
        if (curenemy && !curenemy.isDead && curenemy.waveEffect != null)
        {
			curenemy.waveEffect.gameObject.SetActive(false);
			curenemy.waveEffect.gameObject.SetActive(true);
        }
        return curenemy;
    }

    public void attack()
    {
        Enemy curenemy = docom();
        // Damage grows with chapter level: attackhurtval 5 and attacksadd 1 at level 4 deal 9. It
        // is applied only while the target is alive.
        if (curenemy && !curenemy.isDead)
        {
            //计算伤害
            int Damage = curenemy.attackhurtval + curenemy.attacksadd * Data.self.GetChapterLv();
			Biont attackobj = curenemy.attackobj;
            //伤害作用
			if (attackobj && !attackobj.isDead) {
				attackobj.SetReceiveAttack (Damage, Vector3.zero, false, curenemy.attacktype, 0, HurtEffectType.Normal);
			}
        }
    }

    public void throwattack()
    {
        Enemy curenemy = docom();
        if (curenemy && !curenemy.isDead)
        {
			Biont attackobj = curenemy.attackobj;
			// Only spawns the bullet at bulletpos; this method deals no damage itself.
			if (attackobj && !attackobj.isDead && bullet && bulletpos) {
				GameObject curbullet = Data.self.objectPool.SetSpawn (bullet, bulletpos.position, Quaternion.identity, null);
				curbullet.SetActive (true);
			}
        }
    }

    public void Enterscene()
    {
        Enemy curenemy = transform.parent.gameObject.GetComponent<Enemy>();
        if (curenemy && !curenemy.isDead && curenemy.bodyskin)
        {
            curenemy.bodyskin.gameObject.SetActive(true);
            curenemy.setcurstate();
        }
    }

	public void walkaudio ()
	{
		if (WalkAudioClip) {
			Data.self.SetPlayEffectAC (WalkAudioClip);	
		}
	}
}
