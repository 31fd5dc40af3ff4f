/*
 * A land enemy with empty collision and doAttack overrides replacing base behaviour.
 */
using UnityEngine;
using DG.Tweening;
public class Monster5 : LandEnemy {
		void OnCollisionEnter(Collision collisionInfo)
		{
		}
		protected override void doAttack() {
		}
}
