/*
 * Copies BodyTF's local position to this object every frame, which matches world position only
 * under the same parent space.
 */
using UnityEngine;

public class FollowByBody : MonoBehaviour
{
	// 自身的Transform
	Transform MyTF;
	// 跟随目标的Transform
	public Transform BodyTF;

	void Awake () 
	{
		MyTF = transform;
	}

	void Update () {
		if (MyTF.localPosition != BodyTF.localPosition) {
			MyTF.localPosition = BodyTF.localPosition;
		}
	}
}
