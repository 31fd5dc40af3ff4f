/*
 * Overrides FollowC's gun-angle hooks: standing sets the gun to (0, 90, 0), and attacking adds ang
 * plus 90 to Z.
 */
using UnityEngine;

public class FollowC1 : FollowC {

	public FollowC1()
	{
	}

	protected override void  selfinit()
	{

	}

	protected override void fixgunanglebystand()
	{
		if (gun)
		{
			gun.transform.localEulerAngles = new Vector3(0, 90, 0);
		}
	}

	protected override void fixattackgunangle()
	{
		if (gun)
		{
			gun.transform.localEulerAngles = new Vector3(0, 90, 0 + ang + 90);
		}
	}

}
