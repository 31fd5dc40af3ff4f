/*
 * Subclass of FollowC with only an empty constructor, adding no behaviour.
 */
using UnityEngine;

public class FollowC3 : FollowC {

	public FollowC3()
	{
	}
}
