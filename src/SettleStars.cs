/*
 * Reveals the earned stars one at a time: showStars hides all of them, then starts a delayed
 * coroutine for each of the first nums stars. Each coroutine plays that star's sound, shows the
 * star and, 0.1 s later, spawns a particle at the matching position.
 */
using UnityEngine;
using System.Collections;

public class SettleStars : MonoBehaviour {
	public Transform[] starsTF;
	public Transform[] particlePos;
	public GameObject StarsParticle;

	private void hideTransform(){
		for (int i = 0; i < starsTF.Length; i++) {
			starsTF[i].gameObject.SetActive(false);
		}
	}

	public void showStars(int nums){
		hideTransform();
		// First star at 0.1 s, then one every 0.2 s: three stars appear at 0.1, 0.3 and 0.5 s.
		float delayTime = 0.1f;
		for (int i = 0; i < starsTF.Length; i++) {
			if(i<nums){
				StartCoroutine(showStarAni(i,delayTime));
				delayTime+=0.2f;
			}
		}
	}

	IEnumerator showStarAni(int index,float delaytime){
		yield return StartCoroutine(Data.self.GameDelayTime(delaytime));
		// E_Settle_Star and particlePos are indexed by star, so both need as many entries as
		// starsTF.
		SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_Settle_Star[index]);
		starsTF [index].gameObject.SetActive(true);	
		StartCoroutine(showParticleStar(index,0.1f));
	}

	IEnumerator showParticleStar(int index,float delaytime){
		yield return StartCoroutine(Data.self.GameDelayTime(delaytime));
		if(StarsParticle){
			Data.self.uiPool.SetSpawn(StarsParticle,particlePos[index].position,Quaternion.identity,null,true);
		}

	}

}
