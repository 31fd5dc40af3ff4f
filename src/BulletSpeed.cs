/*
 * Holds one static attack speed, 30 by default, shared across the program.
 */
using UnityEngine;

public class BulletSpeed : MonoBehaviour {

    public static float attackspeed = 30;
}
