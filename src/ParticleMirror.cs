/*
 * Switches local position and rotation between a right-facing preset and a left-facing preset to
 * match Player.self. It writes the transform only when the facing changes.
 */
using UnityEngine;

public class ParticleMirror : MonoBehaviour {

	public Vector3 origanlPt;
	public Vector3 origanlAngle;
	public Vector3 leftPt;
	public Vector3 leftAngle;

	bool isLookRight;

	void Update () {
		if(Player.self == null) return;

		if(Player.self.isLookRight)
		{
			if(!isLookRight)
			{
				transform.localPosition = origanlPt;
				transform.localEulerAngles = origanlAngle;
				isLookRight = true;
			}
		}
		else
		{
			if(isLookRight)
			{
				transform.localPosition = leftPt;
				transform.localEulerAngles = leftAngle;
				isLookRight = false;
			}
		}
	}

	void OnEnable()
	{
		// Assumes the right pose on enable, so a left-facing player gets the left preset on the
		// next Update.
		isLookRight = true;
	}
}
