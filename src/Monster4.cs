/*
 * A land enemy whose attack step, doAttack, is overridden to do nothing.
 */
using UnityEngine;
using DG.Tweening;
public class Monster4 : LandEnemy {
	protected override void doAttack() {
	}
}
