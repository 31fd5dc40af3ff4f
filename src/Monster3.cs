/*
 * A land enemy that enters by dashing along z toward where the player stood at init, staying
 * invincible during the entrance. Each entershowupdate frame it moves by speed. When it reaches or
 * passes that point, or its capsule comes within range of the player (which also deals dashhurt),
 * it stops and starts Roar, only once. At 40 percent of Roar it plays the roar sound, restarts the
 * roar effect and shakes the camera. When Roar completes, it ends the entrance, stands and becomes
 * vulnerable.
 */
using UnityEngine;
using DG.Tweening;

public class Monster3 : LandEnemy {

	public float dashspeed;
	public int dashhurt;
	public HurtType hurttype;

	private Vector3 dashpos;
	private bool isrora;

	private bool isalreadyroar;
	
	private float speed;

	private bool isshakeed;
	public Transform roraeffect;
	public AudioClip roraAudio;

	protected override bool selfinit() {

		roraeffect.gameObject.SetActive(false);
		isshakeed = false;
		BeInvincible = true;
		isrora = false;
		doEnterShow = true;
		isalreadyroar = false;
		speed = dashspeed;
		if(Player.self) {
			dashpos = Player.self.myTF.position;
		}
		myAnimator.SetBool("isdash", true);
		myAnimator.SetBool("isroar", false);
		return true;
	}


	void doDash() {
		myTF.DOMove(dashpos, Mathf.Abs(myTF.position.z - dashpos.z)/dashspeed,false)
		.OnComplete(()=>
        {
			myAnimator.SetBool("isdash",false);
			myAnimator.SetBool("isroar", true);
			isrora = true;
			isAttack();
        });
	}

	bool isAttack() {
		Biont player = Player.self;
		if(!player || player.isDead) return false;

		CapsuleCollider playercd = ((Player)player).thisCapsuleCollider;
		CapsuleCollider mycd = thisCapsuleCollider;
		// dsitR is the horizontal reach at which the two capsules touch given their height offset
		// dsitH, computed as sqrt((r1+r2)^2 - h^2); Abs keeps the root defined when h exceeds the
		// radius sum. For example, radii 0.5 and 0.5 with h 0.6 give sqrt(1 - 0.36) = 0.8.
		float dsitH = mycd.center.y - playercd.center.y + myTF.position.y - player.myTF.position.y;
		float dsitR = Mathf.Sqrt(Mathf.Abs((mycd.radius + playercd.radius) * (mycd.radius + playercd.radius) -
			dsitH * dsitH));
		float dsitZ = 0f;
		if ( isfaceRight )
			dsitZ = myTF.position.z - mycd.center.z - (player.myTF.position.z - playercd.center.z);
		else
			dsitZ = myTF.position.z + mycd.center.z - (player.myTF.position.z + playercd.center.z);
		// Both sides are truncated to int before the comparison, so differences under one unit are
		// dropped.
		if ((int)Mathf.Abs(dsitZ) <= (int)(dsitR + canAttackDis)) {
			player.SetReceiveAttack(dashhurt, Vector3.zero, false, attacktype);
			return true;
		}
	 
		return false;
	}

	protected override void entershowupdate() {
		if(isrora) {
			curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo (0);
			if(!isshakeed && curAnimatorStateInfo.IsName("Roar") && curAnimatorStateInfo.normalizedTime >= 0.4)
			{
				isshakeed = true;
				Data.self.SetPlayEffectAC(roraAudio);
				roraeffect.gameObject.SetActive(false);
				roraeffect.gameObject.SetActive(true);
				CameraMgr.self.shakeScreen(ShakeType.shakeType1);
			}

			if(curAnimatorStateInfo.IsName("Roar") && curAnimatorStateInfo.normalizedTime >= 1f) {
				myAnimator.SetBool("isroar", false);
				isrora = false;
				doEnterShow = false;
				SetState (StateEnum.Stand);
				BeInvincible = false;
			}
		}

		transform.Translate(Vector3.back *speed* Tool.deltaTime);


		if(!isalreadyroar){
			if(isAttack()||isCometoTar()) {
				speed = 0;
				doRoar();
			}
		}

	}

	bool isCometoTar() {
		if((isfaceRight && myTF.position.z >= dashpos.z)||(!isfaceRight && myTF.position.z <= dashpos.z)) {
			return true;
		}
		return false;
	}

	void doRoar() {
		if(isDead) return;
		myAnimator.SetBool("isdash",false);
		myAnimator.SetBool("isroar", true);
		isrora = true;
		isalreadyroar = true;
	}

	protected override void stopcurAni() {
		base.stopcurAni();
		doEnterShow = false;
		myAnimator.SetBool("isroar", false);
		myAnimator.SetBool("isdash", false);
	}

}
