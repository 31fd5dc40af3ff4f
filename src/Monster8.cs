/*
 * A sky enemy with no behaviour beyond its base class.
 */
using UnityEngine;
using DG.Tweening;

public class Monster8 : SkyEnemy {
}
