/*
 * A lobbed shell that picks a landing point on enable. The point keeps its own x, takes the ground
 * height from a downward ray within 300 units (or 20 units lower if none hits), and takes the
 * player's z if the player is alive. Shoot then flies it there in an arc until it is within 0.5
 * units. Touching the player or the scene hurts the player if they were hit, spawns the explosion
 * and recycles the shell.
 */
using UnityEngine;
using System.Collections;

public class bomfar : MonoBehaviour {

	public GameObject bomeffect;

	private Transform MyTF;
	private Vector3 tarPos;
	public float MoveSpeed;
	public int attackhurtval;
	public int attacksadd;
	private float DistanceToTarget;
	public HurtType attacktype;
	private bool isMove = true;
	public AudioClip bomAC;
	public AudioClip flyAC;
	void Awake()
	{
		MyTF = transform;
	}

	void OnEnable()
	{
		Data.self.SetPlayEffectAC(flyAC);
		tarPos = MyTF.position;
		RaycastHit hit;           
		if (Physics.Raycast(MyTF.position, -Vector3.up, out hit, 300f, Data.self.sceneLayerMask))
			tarPos.y = hit.point.y;
		else
			tarPos.y = tarPos.y - 20f;
		Player player = Player.self;
		if ( player && !player.isDead) {
			tarPos.z = player.transform.position.z;
		}
		isMove = true;
		DistanceToTarget = Vector3.Distance(MyTF.position, tarPos);
		StartCoroutine(Shoot());
	}

	IEnumerator Shoot()
	{
		while (isMove)
		{

			var targetPos = tarPos;
			MyTF.LookAt(targetPos);
			// Pitch eases from 45 degrees up at launch to 0 at the target, in proportion to the
			// remaining distance; halfway there the angle is 22.5, and the clamp caps it at 42.
			float angle = (Mathf.Min(1f, Vector3.Distance(MyTF.position, targetPos) / DistanceToTarget)) * 45f;
			MyTF.rotation = MyTF.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42, 42), 0, 0);
			float currentDist = Vector3.Distance(MyTF.position, tarPos);
			if (currentDist < 0.5f)
			{
				isMove = false;
			}
			MyTF.Translate(Vector3.forward * Mathf.Min(MoveSpeed * Time.deltaTime, currentDist));
			yield return null;            
		}
	}

	void OnTriggerEnter(Collider other)
	{		
		if (other.gameObject.layer == Data.self.playerLayer || other.gameObject.layer == Data.self.sceneLayer) {
			if(other.gameObject.layer == Data.self.playerLayer) {
				Biont player = other.gameObject.GetComponent<Biont>();
				if (player) {
					player.SetReceiveAttack(attackhurtval + attacksadd * Data.self.GetChapterLv(), Vector3.zero, false, attacktype);
				}
			}
			if (bomeffect) {
				Data.self.objectPool.SetSpawn(bomeffect, MyTF.position, Quaternion.identity, null, true);
				Data.self.SetPlayEffectAC(bomAC);
			}
			Pool.SetRecycleOrDestroy(this.gameObject);
		} 	
	}
}
