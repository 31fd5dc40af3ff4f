/*
 * A projectile that flies along z toward the player's side, spinning as it goes; once it reaches
 * or passes the player's z, it deals chapter-scaled damage, spawns a pooled hit effect, recycles
 * itself and plays its optional sound. Its direction is set on each enable from which side of the
 * player it starts on.
 */
using UnityEngine;

public class Banana : MonoBehaviour {
	public float attackspeed;
	public int attackhurtval;
	public int attacksadd;
	public float rotatespeed;

	public GameObject bananaeffect;

	private Transform tf;
	public HurtType attacktype;
	public AudioClip audio;
	
	void Awake()
	{
		tf = transform;
	}

	void OnEnable() {
		if(tf.position.z < Player.self.transform.position.z) {
			attackspeed = Mathf.Abs(attackspeed);
		} else if(tf.position.z > Player.self.transform.position.z) {
			attackspeed = -Mathf.Abs(attackspeed);
		}
	}

	void Update() {
		Tool.SetPositionZ(tf, tf.position.z + attackspeed*10f * Tool.deltaTime);
		tf.Rotate(rotatespeed * 100 * Time.deltaTime, 0, 0);

		if( Player.self && !Player.self.isDead) {
			if(ColliderPlayer()) {
				Player.self.SetReceiveAttack(attackhurtval + attacksadd * Data.self.GetChapterLv(), Vector3.zero, false, attacktype);
				GameObject go = Data.self.objectPool.SetSpawn(bananaeffect, tf.position, Quaternion.identity, null, true);
				go.SetActive(true);
				Pool.SetRecycleOrDestroy(this.gameObject);
				if (audio != null) {
					SoundEffectMgr.self.SetPlayEffectAC(audio);
				}
			}
		}
	}
	bool ColliderPlayer()
	{
		// The hit test uses z only. The banana counts as hitting once it has reached or crossed
		// the player's z in its direction of travel; x and y are ignored.
		if(attackspeed<0&&Player.self.myTF.position.z>=transform.position.z)return true;
		if(attackspeed>0&&Player.self.myTF.position.z<=transform.position.z)return true;
		return false;

	}

}
