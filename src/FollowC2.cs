/*
 * Subclass of FollowC with only an empty constructor, adding no behaviour.
 */
using UnityEngine;

public class FollowC2 : FollowC {

	public FollowC2()
	{
	}
}
