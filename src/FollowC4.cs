/*
 * Sets the same stand and attack gun angles as FollowC1 and replaces the control skill with one
 * that spawns an effect at the camera's screen edge. DoControlSkill first parks the follower in
 * Stand and schedules skilleffectend. It then chooses the edge from the player's facing.
 */
using UnityEngine;

public class FollowC4 : FollowC {

	private Vector3 movebodypos;

	public FollowC4()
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


	public override void DoControlSkill()
	{
		playtalkAudio();
		// Stand, the standby flag and the scheduled end are all applied before the player check,
		// so they still take effect if no player exists and nothing is spawned.
		SetState(StateEnum.Stand);
		isstandby = true;
		Invoke("skilleffectend", contrlskillcanmovetime);

		Vector3[] cornerspos = CameraMgr.self.getCornersPos();

		Vector3 pos = new Vector3();
		pos.z = cornerspos[0].z + 10;
		// The vertical midpoint between corners 0 and 3; with corner 0 at y 10 and corner 3 at y 2
		// this gives (10 - 2) / 2 + 2 = 6.
		pos.y = (cornerspos[0].y - cornerspos[3].y) / 2 + cornerspos[3].y;
		pos.x = cornerspos[0].x;
		if (!Player.self)
		{
			return;
		}
		Vector3 playerpos = Player.self.myTF.position;
		Quaternion qu = Quaternion.identity;
		if (!Player.self.isLookRight)
		{
			qu.y = 180;
			// Facing left moves the spawn to the corner 1 edge, 10 units inward, instead of 10
			// units past corner 0.
			pos.z = cornerspos[1].z - 10;
		}
		GameObject skilleff = Data.self.objectPool.SetSpawn(skilleffect, pos, qu, null, true);
		skilleffectbegin();

	}


	/// <summary>
	/// Spawns the skill effect at the jishen transform, lowered by a tenth of the camera's Y area
	/// and pushed one collider radius toward the facing side, flipped when istoLeft.
	/// </summary>
	private void doeffect()
	{
		Vector3 pos = jishenTF.position;
		if (Player.self)
		{
			Vector3 offv3 = Vector3.zero;
			if (!istoLeft)
			{
				offv3 = new Vector3(0, -CameraMgr.self.TheCameraYArea * 0.1f, thisCapsuleCollider.radius);
			}
			else
			{
				offv3 = new Vector3(0, -CameraMgr.self.TheCameraYArea * 0.1f, -thisCapsuleCollider.radius);
			}
			Quaternion qu = Quaternion.identity;
			if (istoLeft)
			{
				qu.y = 180;
			}
			GameObject skilleff = Data.self.objectPool.SetSpawn(skilleffect, pos + offv3, qu, null, true);
			skilleffect.SetActive(true);
		}
	}


}
