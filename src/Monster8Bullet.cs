/*
 * A bullet that, on each enable, plays its fly sound, aims at FollowC.self if present or else the
 * player, and then flies straight forward. On hitting the player layer, it spawns its pooled bom
 * effect with a sound, deals chapter-scaled damage and recycles itself.
 */
using UnityEngine;
using DG.Tweening;

public class Monster8Bullet : MonoBehaviour {
	private float curang;
	public float attackspeed;
	private Biont obj;
	private Vector3 targetDir;
	public int attackhurtval, attacksadd;
	public bool isnorattRed;

	public HurtType attacktype;
	public AudioClip flyAC;
	public AudioClip bomAC;
	public GameObject bom;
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
		curang =  Vector3.Angle(targetDir, new Vector3(0, 0, -1));

		if(obj.transform.position.y - transform.position.y < 0)
			curang = -curang;

		transform.localEulerAngles = new Vector3(180 + curang, 0, 0); 

	}


	private void Update()
	{
		RaycastHit hit;
		// The ray length equals this frame's step, so a target is found before the bullet moves
		// past it. Hits on other layers are ignored, and the bullet keeps flying.
		if (Physics.Raycast(transform.position,transform.forward, out hit, attackspeed * Tool.deltaTime))
		{
			Transform hitobj = hit.transform;
			if(hitobj.gameObject.layer == Data.self.playerLayer)
			{
				if(bom) 
				{
					Data.self.objectPool.SetSpawn(bom, transform.position, Quaternion.identity, null, true);
					Data.self.SetPlayEffectAC(bomAC);					
				}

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
