/*
 * A bullet that, each time it is enabled, plays its fly sound and aims at FollowC.self if present,
 * otherwise at the player, then flies straight forward. Each frame it raycasts the distance it is
 * about to move; on hitting the player layer, it deals chapter-scaled damage and recycles itself.
 */
using UnityEngine;
using DG.Tweening;

public class Monster7Bullet : MonoBehaviour {
	private float curang;
	public float attackspeed;
	private Biont obj;
	private Vector3 targetDir;
	public int attackhurtval, attacksadd;
	public bool isnorattRed;

	public HurtType attacktype;
	public AudioClip flyAC;

	private void OnEnable()
	{
		Data.self.SetPlayEffectAC(flyAC);
		if(FollowC.self)
		{
			obj = FollowC.self;
		}
		else if(Player.self)
		{
			obj = Player.self;
		}
			
		if (!obj)
			return;
		targetDir = obj.transform.position - transform.position;
		// Vector3.Angle is unsigned, so the sign comes from whether the target is lower than the
		// bullet.
		curang =  Vector3.Angle(targetDir, new Vector3(0, 0, -1));
			
		if(obj.transform.position.y - transform.position.y < 0)
			curang = -curang;

		transform.localEulerAngles = new Vector3(180 + curang, 0, 0);  
	}

	private void Update()
	{
		RaycastHit hit;
		if (Physics.Raycast(transform.position,transform.forward, out hit, attackspeed * Tool.deltaTime))
		{
			Transform hitobj = hit.transform;
			if(hitobj.gameObject.layer == Data.self.playerLayer)
			{
				hitobj.gameObject.GetComponent<Biont>().SetReceiveAttack(attackhurtval + attacksadd * Data.self.GetChapterLv(), Vector3.zero, false,attacktype);
				Pool.SetRecycleOrDestroy(this.gameObject);
			}
		}
		transform.Translate(Vector3.forward * attackspeed * Tool.deltaTime);
	}

	private void onDisable()
	{
	}

	void OnCollisionEnter(Collision collision)
	{
	}
}
