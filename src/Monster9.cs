/*
 * A sky enemy that starts invincible with its meshes and enemyattack hidden. On its first attack
 * check while the body renderer is not visible, it plays Enter, shows the meshes and plays
 * enteraudio 0.5 seconds later. Afterwards, while the body is visible and iscanshoot holds, a
 * standing or moving enemy turns vulnerable and attacks.
 */
using UnityEngine;
using DG.Tweening;

public class Monster9 : SkyEnemy {

	public Transform[] enemymesh;

	private bool isentered;

	public Transform body;
	public AudioClip enteraudio;

	protected override bool selfinit() {
		BeInvincible = true;
		for(int i=0;i<enemymesh.Length;i++) {
			enemymesh[i].gameObject.SetActive(false);
		}
		isentered = false;
		enemyattack.gameObject.SetActive(false);
	    return true;
	}

	protected override void ToAttack() {
		if(!bodyskin){
			bodyskin = body.GetComponent<SkinnedMeshRenderer>();
		}
		if(body && bodyskin && !bodyskin.isVisible && !isentered) {
			isentered = true;
			myAnimator.Play("Enter");

			for(int i=0;i<enemymesh.Length;i++) {
				enemymesh[i].gameObject.SetActive(true);
			}
			SetState(StateEnum.Non);

			Tool.SetCoroutine(this, ()=>
				{
					Data.self.SetPlayEffectAC(enteraudio);
				}, 0.5f);	

		}

		if(bodyskin.isVisible) {
			if(curStateType == StateEnum.Stand || curStateType == StateEnum.Move) {
				if(iscanshoot) {
					BeInvincible = false;
					SetState(StateEnum.Attack);
				}
			}
		}
	}



}
