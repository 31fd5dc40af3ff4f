/*
 * A land enemy that walks toward the player along z, snapping its x to the player's. Within attack
 * range it becomes invincible and plays Attack; when that animation completes, it explodes and
 * hurts the player if they are within bomdistance on z. Touching the player first deals contact
 * damage and kills it. On death, StartDead plays the death effects, then steps a countdown through
 * counts every 0.3 seconds and ends in another explosion. issetcounts and smiled make the count
 * orientation and the dying sound happen once per life; selfinit resets both.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class Monster2 : LandEnemy {

	public GameObject[] counts;

	private int len;

	public GameObject bomeffect;
	public float bomdistance;
	public AudioClip daojishiAC;
	public AudioClip bomAC;
	public AudioClip dyingaudio;

	private bool issetcounts;

	private bool smiled;

	protected override bool autoattack() {
		return false;
	}

	protected override bool selfinit() {
		issetcounts = false;
		smiled = false;
		return true;
	}

	void OnTriggerEnter(Collider other)
	{
		if ( other.gameObject.layer == Data.self.playerLayer && !isDead) {
			int val = attackhurtval + attacksadd * Data.self.GetChapterLv();
			other.gameObject.GetComponent<Biont>().SetReceiveAttack(val, Vector3.zero, false, attacktype, attackdizzytime);
			setDead();
		}
		if(other.gameObject.layer == Data.self.playerLayer)
		print("other++"+other.gameObject.name);
	}

	/// <summary>
	/// 移动和触发攻击
	/// </summary>
	protected override void autoMove() {
		if ( curStateType != StateEnum.Stand && curStateType != StateEnum.Move 
			&& curStateType != StateEnum.Attack)
			return;
		Vector3 targetPos;
		Biont target = null;
		if( Player.self && !Player.self.isDead) {
			targetPos = Player.self.transform.position;
			target = Player.self;
		} else {
			if ( curStateType != StateEnum.Stand)
				SetState(StateEnum.Stand);
			return;
		}

		Vector3 curpos = transform.position;
		float difZ = Mathf.Abs(curpos.z - targetPos.z);
		// Range is measured on z only, as attack distance plus both capsule radii. For example,
		// with canAttackDis 1 and radii 0.5 and 0.5, the enemy keeps walking while more than 2
		// units away.
		if (difZ > (canAttackDis + target.GetComponent<CapsuleCollider>().radius
			+ GetComponent<CapsuleCollider>().radius)) {

			if(curStateType != StateEnum.Attack) {
				turnbody();

				// The counts face +90 or -90 degrees on y, chosen by the facing at the first move,
				// and keep that angle for the rest of this life.
				if (!issetcounts) {
					issetcounts = true;
					if(isfaceRight) {
						for (int i = 0; i < counts.Length; i++) {
							counts[i].transform.localEulerAngles = new Vector3(0,90,0);
						}
					} else {
						for (int i = 0; i < counts.Length; i++) {
							counts[i].transform.localEulerAngles = new Vector3(0,-90,0);
						}
					}
				}

				if ( curStateType != StateEnum.Move)
					SetState(StateEnum.Move);
				transform.Translate(Vector3.back * MoveSpeed * Tool.deltaTime);
				Tool.SetPositionX( transform, target.transform.position.x);
			}
		} else {
			BeInvincible = true;
			SetState(StateEnum.Attack);
			if(!smiled)
			{
				smiled = true;
				Data.self.SetPlayEffectAC(dyingaudio);
			}
		}
	}

	protected override void doselfattack() {
		if(curAnimatorStateInfo.IsName("Attack") && curAnimatorStateInfo.normalizedTime >= 1f) {
			BomSelf();
			setDead();
		}
	}

	void BomSelf() {

		BeInvincible = false;
		Quaternion rot = Quaternion.identity;
		Data.self.objectPool.SetSpawn(bomeffect, myTF.position, rot, null, true);
		Data.self.SetPlayEffectAC(bomAC);
		gameObject.SetActive(false);
		tohurt();
	}

	void tohurt() {
		Player player = Player.self;
		if (player && !player.isDead) {
			Vector3 pos = player.myTF.position;
			if(Mathf.Abs(pos.z - myTF.position.z) <= bomdistance) {
				int val = attackhurtval + attacksadd * Data.self.GetChapterLv();
				player.SetReceiveAttack(val, Vector3.zero, false, attacktype, attackdizzytime);
			}
		}
		
	}

	override protected IEnumerator StartDead() {
		for (int i = 0; i < _Dead.Length; i++) {
			Data.self.objectPool.SetSpawn(_Dead[i].EffectObj, (_Dead[i].effectPointTF != null) ? _Dead[i].effectPointTF.position : bodyCenterV3, Quaternion.identity, null, true);
			if (_Dead[i].effectAC != null) {
				Data.self.SetPlayEffectAC(_Dead[i].effectAC);
			}
			yield return new WaitForSeconds(_Dead[i].EffectCD);
		}
		// The countdown starts by showing the last counts entry, and len is left pointing at it so
		// counttime can hide it and show the one below.
		len = counts.Length;
		if(len>0)
		{
			counts[len-1].SetActive(true);
			len--;
			Invoke("counttime",0.3f);
		}
		SoundEffectMgr.self.SetPlayloopAC(daojishiAC);
	}
	
	void counttime()
	{
		// Trace with three counts: StartDead shows index 2 and sets len to 2. counttime hides 2,
		// shows 1 and sets len to 1, then hides 1, shows 0 and sets len to 0. The next call hides
		// 0 and explodes. Each step is 0.3 seconds apart.
		if(counts.Length>0)
		{
			counts[len].SetActive(false);
			if(len>0)
			{
				counts[len-1].SetActive(true);
				len--;
				Invoke("counttime",0.3f);
				if(!SoundEffectMgr.self.loopaudio.isPlaying)
				{
				SoundEffectMgr.self.SetPlayloopAC(daojishiAC);
				}
			}
			else
			{
				SoundEffectMgr.self.SetPlayloopAC(false);
				gameObject.SetActive(false);
				BomSelf();
			}
			
		}
		
		
	}




}
