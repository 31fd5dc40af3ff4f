/*
 * Each frame copies ParentTF's local rotation onto this object whenever the two differ.
 */
using UnityEngine;

public class FollowTankRotation : MonoBehaviour {

	private Transform MyTF;
	public Transform ParentTF;
	void Awake()
	{
		MyTF = transform;
	}

	void Update()
	{
		if (MyTF.localRotation != ParentTF.localRotation)
		{
			MyTF.localRotation = ParentTF.localRotation;
		}
	}
}
