/*
 * A sky enemy that hides its enemyattack object on init.
 */
using UnityEngine;
using DG.Tweening;

public class Monster7 : SkyEnemy {
	protected override bool selfinit()  {
		enemyattack.gameObject.SetActive(false);
	    return true;
	}
}
