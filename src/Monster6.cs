/*
 * A land enemy that approaches the player with a moving effect and a looping walk sound. Within
 * range, while its body renderer is not visible, it plays Enter, shows the body and stops the
 * loop. After that, whenever the body is visible and pershoottime has passed since the last
 * attack, it charges along z, hurts the player on contact, then returns to attackposz, the z where
 * the charge began, and stands. setattackpos enforces the cooldown and records attackposz once per
 * attack, while the walklog animator float tracks charge versus return.
 */
using UnityEngine;
using DG.Tweening;

public class Monster6 : LandEnemy {

	public float attackmovespeed;

	private float attackposz;

	private float lastattacktime;

	private bool iscanattackagain;

	public GameObject body;

	private bool isentered;

	public GameObject entereffect;

	public GameObject dasheffect;

	public GameObject yidongeffect;

	public Transform enemymesh;
	private bool isatting;
	public AudioClip walkaudio;
	public AudioClip jumpaudio;

	protected override bool selfinit() {
		isatting = false;
		BeInvincible = true;
		if(enemymesh) {
			enemymesh.gameObject.SetActive(false);
		}
		isentered = false;
		yidongeffect.gameObject.SetActive(true);
		SoundEffectMgr.self.SetPlayloopAC(walkaudio);
		return true;
	}
	protected override void doselfattack() {
		if(!isstandby) {
			// walklog 0 gives dirbool -1, moving along local back (the way autoMove walks toward
			// the player) with the dash effect shown. After a hit sets walklog to 1, the enemy
			// moves along local forward, back toward attackposz.
			float val = myAnimator.GetFloat("walklog");
			int dirbool = -1;
			if(val != 0f) {
				dirbool =1;
			}
			myTF.Translate(Vector3.forward * dirbool * attackmovespeed * Tool.deltaTime);

			if(dirbool == -1) {
				if(dasheffect) {
					dasheffect.SetActive(true);
				}
			}

			if(attackobj && !attackobj.isDead) {
				Vector3 player = attackobj.myTF.position;
				if(Mathf.Abs(player.z - myTF.position.z) <= attackobj.GetComponent<CapsuleCollider>().radius + GetComponent<CapsuleCollider>().radius) {
					if(dasheffect) {
						dasheffect.SetActive(false);
					}
					int val1 = attackhurtval + attacksadd * Data.self.GetChapterLv();
					attackobj.SetReceiveAttack(val1,Vector3.zero,false,attacktype);
					myAnimator.SetFloat("walklog",1);
				}
			}

			// The charge ends on return to attackposz; for example, with attackposz 10 and not
			// facing right, z rising back to 10 resets the cooldown clock and stands the enemy.
			// The walklog check stops this from firing at the start of the charge, before any hit.
			if((myTF.position.z >= attackposz && !isfaceRight) || (myTF.position.z <= attackposz && isfaceRight)) {
				if(myAnimator.GetFloat("walklog") == 1f)
				{
					isatting = false;
					float curtime = Time.time;
					lastattacktime = curtime;
	
					myAnimator.SetFloat("walklog",0);
					SetState(StateEnum.Stand);
				}
			}
		}
	}

	bool setattackpos(bool isattack = true) {
		bool iscanattack = true;
		// lastattacktime 0 means no attack has happened yet, so the first attack is not blocked.
		// With isattack false, only the cooldown is checked and no start position is recorded.
		if(lastattacktime == 0 || Time.time - lastattacktime >= pershoottime) {
			if(isattack)
			{
				if(!isatting){
					isatting = true;
					attackposz = myTF.position.z;
				}
			}
		}else {
			iscanattack = false;
		}
		return iscanattack;
	}

	protected override void autoMove() {
		if ( curStateType != StateEnum.Stand && curStateType != StateEnum.Move)
			return;
		if (!Player.self)
			return;
		Vector3 targetPos;
		if( Player.self && !Player.self.isDead) {
			targetPos = Player.self.transform.position;
		} else {
			if ( curStateType != StateEnum.Stand)
				SetState(StateEnum.Stand);
			return;
		}

		if( !isentered && !SoundEffectMgr.self.loopaudio.isPlaying) {
			SoundEffectMgr.self.SetPlayloopAC(walkaudio);
		}

		CapsuleCollider playercd = Player.self.GetComponent<CapsuleCollider>();
		CapsuleCollider mycd = GetComponent<CapsuleCollider>();
		float dsitH = mycd.center.y - playercd.center.y + transform.position.y - Player.self.transform.position.y;
		float dsitR = Mathf.Sqrt(Mathf.Abs((mycd.radius + playercd.radius) * (mycd.radius + playercd.radius) -
			dsitH * dsitH));
		float dsitZ = 0f;
		if ( isfaceRight )
			dsitZ = transform.position.z - mycd.center.z - (Player.self.transform.position.z - playercd.center.z);
		else
			dsitZ = transform.position.z + mycd.center.z - (Player.self.transform.position.z + playercd.center.z);              
		// Uses the same capsule reach as autoattack: the enemy walks while the truncated z gap is
		// at least canAttackDis plus dsitR, but a standing enemy still on cooldown stays put.
		if ( (int)Mathf.Abs(dsitZ) >= (int)Mathf.Abs(canAttackDis + dsitR ) ) {
			if(curStateType == StateEnum.Stand && !setattackpos(false)) {
				return;
			}

			turnbody();
			if ( curStateType != StateEnum.Move)
				SetState(StateEnum.Move);
			transform.Translate(Vector3.back * MoveSpeed * Tool.deltaTime);
			Tool.SetPositionX( transform, Player.self.transform.position.x);
		} else {
			if ( curStateType != StateEnum.Stand)
				SetState(StateEnum.Stand);
		}
	}
		
		
	protected override bool autoattack() {
		bool isattackobj = false;
		Biont target = null;
		if( Player.self && !Player.self.isDead) {
			target = Player.self;
		}
		
		if(!target)
			return false;
			
		turnbody();
			
		CapsuleCollider playercd = target.GetComponent<CapsuleCollider>();
		CapsuleCollider mycd = GetComponent<CapsuleCollider>();
		float dsitH = mycd.center.y - playercd.center.y + transform.position.y - target.transform.position.y;
		float dsitR = Mathf.Sqrt(Mathf.Abs((mycd.radius + playercd.radius) * (mycd.radius + playercd.radius) -
			dsitH * dsitH));
		float dsitZ = 0f;
		if ( isfaceRight )
			dsitZ = transform.position.z - mycd.center.z - (target.transform.position.z - playercd.center.z);
		else
			dsitZ = transform.position.z + mycd.center.z - (target.transform.position.z + playercd.center.z);              
		if ( (int)Mathf.Abs(dsitZ) <= (int)Mathf.Abs(canAttackDis + dsitR ) ) {
			attackobj = target;
			isattackobj = true;
			ToAttack();
		}


		return isattackobj;
	}

	protected override void ToAttack() {
	    if(!bodyskin){
			bodyskin = body.GetComponent<SkinnedMeshRenderer>();
		}
		// The entrance runs once per life, on the first in-range check while the body is not
		// visible; isentered then also stops autoMove from restarting the walk loop.
		if(body && bodyskin && !bodyskin.isVisible && !isentered) {
			SoundEffectMgr.self.SetPlayloopAC(false);
			Data.self.SetPlayEffectAC(jumpaudio);
			isentered = true;
			if(yidongeffect) {
				yidongeffect.SetActive(false);
			}

			if(entereffect) {
				entereffect.SetActive(false);
				entereffect.SetActive(true);
			}
			myAnimator.Play("Enter");
			body.gameObject.SetActive(true);
			SetState(StateEnum.Non);
		}

		if(bodyskin.isVisible) {
			if(curStateType == StateEnum.Stand  || curStateType == StateEnum.Move) {
				if(setattackpos()) {
					SetState(StateEnum.Attack);
				}
			}
		}
	}



}
