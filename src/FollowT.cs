/*
 * Drives a companion tank that follows the player along Z, picks ground enemies by Z distance and
 * shoots them, and fires a skill when its anger meter fills. Each Update, unless on standby, runs
 * movement, then the anger check, then animation-driven shooting and state exits, then debug keys.
 * Movement either keeps the tank at distanceWithHero ahead of the player or, when an enemy is
 * near, approaches and attacks it. A lock flag with hysteresis overrides attacking once the tank
 * strays too far ahead. Every state change goes through SetState and SetAnimParam, which keep the
 * animator bools in step with curStateType. Hits raise anger and lower HP until the Dead state
 * disables the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class FollowT : Biont {

	/// <summary>
	/// Damage dealt to enemytar by each shot in ShootEnemy.
	/// </summary>
	public int hurtval;
	public GameObject TankDeadBom;
	public GameObject TankBom;

	//state
	public enum StateEnum
	{
		Stand,
		Move,
		Dead,
		Attack,
		Hurt,
		Skill
	}
	/// <summary>
	/// Changed only through SetAnimParam after Start; once it is Dead, SetState ignores every
	/// request until OnEnable resets it.
	/// </summary>
	private StateEnum curStateType;

	//tank type
	private enum tankTypeEnum
	{
		pikache,
		tuituji,
		hejindantou,
		zuantou,
		jiqiren
	}
	/// <summary>
	/// Start overwrites this with hejindantou, which is the only type DoSkill acts on.
	/// </summary>
	private tankTypeEnum tankTpye = tankTypeEnum.pikache;

	private int attack;
	private int life;
	public float pershoottime;
	/// <summary>
	/// Shot gate: cleared when a shot fires and set again by an Invoke after pershoottime, so shots
	/// are at least pershoottime apart.
	/// </summary>
	private bool iscanshoot;
	public int durability;
	[System.NonSerialized]
	public int attackspeed;
	[System.NonSerialized]
	public int skillattackspeed;	//skill add att

	/// <summary>
	/// Each received hit adds angryadd, which Awake sets to 10. With angryvaluefull at 50, the
	/// fifth hit fills the meter, and the skill fires on the next frame that has a target.
	/// </summary>
	private int angryvalue;		//angry value
	private int angryadd;		//angry add per
	public int angryvaluefull;	//to power atttack

	public static FollowT self;
	public GameObject shootpoint;
	public float lockscenedis;
	public float distanceWithHero;
	public int standhighval;

	//some system component
	private Animator myAnimator;
	private Rigidbody thisRigidbody;

	[RangeAttribute(0, 1)]
	public float HpWarningNum = 0.2f;

	[System.NonSerialized]
	public Biont enemytar;	//to attcak target :enemy
	/// <summary>
	/// Z from the previous frame inside the follow dead zone; an unchanged value means the tank has
	/// stopped, so it can switch to Stand.
	/// </summary>
	private float lastposz;
	private bool isAttackFire;

	public FollowTNormalAttack normalAttack;	//normal attack
	public FollowTSkill followTskill;	//power attack
	public bool isKeyBoardControl;	//if use flash press w key
	public float backmoveSpeed;
	public float MoveSpeed;
	public float ToAttackSpeed;
	public float canAattackdis;
	[System.NonSerialized]
	public bool isskillalready;	//skill is ready

	public float foundmonsterdis;
	private bool isneedtolockscene;
	/// <summary>
	/// Nearest ground enemy from the last autoattack; it is not cleared while the scene lock skips
	/// autoattack, and checkangryvalue needs it to be non-null.
	/// </summary>
	private Biont existShootBiont;
	public GameObject[] followbody;
	protected Color oldcol;

	private Vector3 capsulecollidercenter;	//player body center
	private float anispeed;

	//bloodbar
	private GameObject MyHPTF;
	public float bloodbarheigh;

	public Transform[] qianghua;

	public AudioClip AttackAudioClip; //attack audio

	private bool isatt;

	/// <summary>
	/// Caches components and the collider's original center before any OnEnable or Start use them.
	/// </summary>
	void Awake()
	{
		self = this;
		myTF = transform;
		angryadd = 10;
		thisRigidbody = GetComponent<Rigidbody>();
		myAnimator = GetComponentInChildren<Animator>();
		thisCapsuleCollider = GetComponent<CapsuleCollider>();
		capsulecollidercenter = thisCapsuleCollider.center;
	}

	void OnEnable()
	{
		// Restores full HP and undoes a Dead state so a re-enabled tank runs again; anispeed is
		// captured here for stopcurAni to restore after attack speed changes.
		curHp = maxHp;
		isDead = false;
		if (curStateType == StateEnum.Dead)
		{
			curStateType = StateEnum.Stand;
			myAnimator.SetBool("isdead", false);
		}
		TankDeadBom.GetComponent<ParticleSystem>().Stop();
		anispeed = myAnimator.speed;
		// Spawns an HP bar from the UI pool each time the tank is enabled; OnDisable returns it.
		MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, bodyCenterV3, Quaternion.identity, null, true);
		MyHPTF.GetComponent<BiontHp>().setFatherTF(this, bloodbarheigh,maxHp, HpWarningNum);
		//empty bloodbar
		MyHPTF.GetComponent<BiontHp>().HpIma.sprite = MyHPTF.GetComponent<BiontHp>().HpSprite[2];	
	}

	void OnDisable()
	{
		if (MyHPTF)
		{
			Pool.SetRecycleOrDestroy(MyHPTF);
		}
	}

	void Start()
	{
		tankTpye = tankTypeEnum.hejindantou;
		curStateType = StateEnum.Stand;
		if (!Player.self)
		{
			return;
		}
		// Places the tank distanceWithHero ahead of the player in Z and readies both the shot gate
		// and the skill.
		Vector3 pos = Player.self.transform.position;
		//the tank should stay the front of player
		Tool.SetPositionZ(transform, pos.z + distanceWithHero);
		skillattackspeed = attackspeed;
		iscanshoot = true;
		isskillalready = true;
		fixpos();
	}

	//follow will stand when UI pop or plot
	private bool isstandby = false;

	public void setisstandby(bool bisstandby)
	{
		isstandby = bisstandby;
	}

	/// <summary>
	/// Snaps X and Y to the player, then takes at most one frame's MoveSpeed step in Z toward
	/// player Z plus distanceWithHero unless already within 0.1. It is called once from Start, so
	/// it does not reach the target by itself.
	/// </summary>
	private void fixpos()
	{
		if (!Player.self)
		{
			return;
		}
		Vector3 pos = Player.self.transform.position;
		float zpos = pos.z + distanceWithHero;
		transform.position = new Vector3(pos.x, pos.y, transform.position.z);
		Vector3 curtarpos = transform.position;

		if ((curtarpos.z <= zpos + 0.1) && (curtarpos.z >= zpos - 0.1))
		{
			return;
		}
		if (curtarpos.z > zpos)
		{
			myTF.Translate(Vector3.back * MoveSpeed *Tool.deltaTime);
		}
		else
		{
			myTF.Translate(Vector3.forward * MoveSpeed * Tool.deltaTime);
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Standby skips all per-frame work, including animation checks, so shooting and state
		// exits pause too.
		if (isstandby)
		{
			return;
		}
		automove();
		checkangryvalue();
		SetCheckAnimState();
		SetCheckKeyboard();
	}

	/// <summary>
	/// While the scene lock holds, the tank only follows; otherwise it attacks when autoattack
	/// finds a target and follows when it does not.
	/// </summary>
	private void automove()
	{
		setisneedtolockscene();
		if (isneedtolockscene)
		{
			autoMove();
		}
		else
		{
			if (!autoattack())
			{
				autoMove();
			}
		}
	}

	private void backcapsulecollider()
	{
		thisCapsuleCollider.center.Set(capsulecollidercenter.x, capsulecollidercenter.y, capsulecollidercenter.z);
	}

	/// <summary>
	/// attck enemy will let follow close to player and stop following
	/// </summary>
	private void setisneedtolockscene()
	{
		if (!Player.self)
		{
			return;
		}
		Vector3 pos = Player.self.transform.position;
		//lock pos
		float zpos = pos.z + lockscenedis;
		float zpos2 = pos.z + distanceWithHero;

		Vector3 curtarpos = transform.position;
		if (curtarpos.z >= zpos)
		{
			isneedtolockscene = true;
		}
		if (transform.position.z <= zpos2 + 0.2)
		{
			isneedtolockscene = false;
		}
	}

	//auto move with player
	private void autoMove()
	{
		// Following applies only in Stand, Attack or Move, so Hurt, Skill and Dead hold position.
		if ((curStateType == StateEnum.Stand) || (curStateType == StateEnum.Attack) || (curStateType == StateEnum.Move))
		{
			if (!Player.self)
			{
				return;
			}
			Vector3 pos = Player.self.transform.position;
			float zpos = pos.z + distanceWithHero;
			Tool.SetPositionZ(transform, transform.position.z);
			Vector3 curtarpos = transform.position;
			// Dead zone of ±0.2 around the target Z; inside it the tank switches to Stand only
			// after a frame with no Z change.
			if ((curtarpos.z <= zpos + 0.2) && (curtarpos.z >= zpos - 0.2))
			{
				if ((curtarpos.z == lastposz) && (curStateType != StateEnum.Stand))
				{
					SetState(StateEnum.Stand);
				}
				lastposz = curtarpos.z;
				return;
			}
			if (curStateType != StateEnum.Move)
			{
				SetState(StateEnum.Move);
			}
			// Matches the player's RunSpeed while running; a locked retreat uses backmoveSpeed
			// instead.
			float playmovespeed = MoveSpeed;
			if (Player.self && Player.self.isRun)
			{
				playmovespeed = Player.self.RunSpeed;
			}
			if (curtarpos.z > zpos)
			{
				myAnimator.SetFloat("Forward", 1);
				float curzpos = playmovespeed;
				if (isneedtolockscene)
				{
					curzpos = backmoveSpeed;
				}

				myTF.Translate(Vector3.back * curzpos * Tool.deltaTime);

			}
			else if (curtarpos.z < zpos)
			{
				myAnimator.SetFloat("Forward", 0);
				myTF.Translate(Vector3.forward * playmovespeed * Tool.deltaTime);
			}
		}
	}

	/// <summary>
	/// auto attck
	/// </summary>
	private bool autoattack()
	{
		// Picks the ground enemy with the smallest absolute Z gap strictly under foundmonsterdis
		// and skips null entries. It attacks if in reach and otherwise moves toward it at
		// ToAttackSpeed, using the gap's sign as the direction. It returns true whenever a target
		// was found, so automove does not also follow the player.
		bool isfindshootenemy = false;
		List<Biont> skyenemy = Data.self.curSkyEnemyBionts;
		float distance = 0;

		distance = foundmonsterdis;

		existShootBiont = null;
		List<Biont> groundenemy = Data.self.curGroundEnemyBionts;
		//find all cancatched enemys
		float disz = 0;
		float tardisz = 0;
		for (int i = 0; i < groundenemy.Count; i++)
		{
			if (groundenemy[i])
			{
				disz = groundenemy[i].myTF.position.z - myTF.position.z;
			}
			else
			{
				continue;
			}

			float curdis = Mathf.Abs(disz);

			if (curdis < distance)
			{
				distance = curdis;
				existShootBiont = groundenemy[i];
				tardisz = disz;
			}
		}
		if (existShootBiont)
		{
			isfindshootenemy = true;
			if (iscanAtt())
			{
				ToAttack(existShootBiont);	//attck
			}
			else
			{
				SetState(StateEnum.Move);
				int zroate = 1;
				if (tardisz < 0)
				{
					zroate = -1;
				}
				myAnimator.SetFloat("Forward", 0);
				myTF.Translate(Vector3.forward * zroate * ToAttackSpeed * Tool.deltaTime);
			}

		}

		return isfindshootenemy;
	}


	/// <summary>
	/// to fire must follow the monster radius
	/// </summary>
	private bool iscanAtt()
	{
		CapsuleCollider enemycc = existShootBiont.GetComponent<CapsuleCollider>();
		CapsuleCollider followcc = GetComponent<CapsuleCollider>();
		// Vertical gap between the two collider centers in world space.
		float curheight = followcc.center.y - enemycc.center.y + transform.position.y - existShootBiont.transform.position.y; ;
		// Horizontal reach at that height from the combined radii; for radii 1 and 1 with a gap of
		// 1.2 this is sqrt(4 - 1.44) = 1.6.
		float curdis = Mathf.Sqrt((followcc.radius + enemycc.radius) * (followcc.radius + enemycc.radius) - curheight * curheight);
		float tarz = transform.position.z + followcc.center.z - (existShootBiont.transform.position.z + enemycc.center.z);
		// Both sides are truncated to int: with canAattackdis 2 and reach 1.6 the limit is
		// (int)4.6 = 4, so any Z gap below 5 counts as in range.
		if ((int)Mathf.Abs(tarz) <= (int)(canAattackdis  + curdis+1))
		{
			isatt = true;
		}
		else
		{
			isatt = false;
		}
		return isatt;
	}

	/// <summary>
	/// fix the capsulecollider center position
	/// fix avctor attack
	/// </summary>
	private void fixcapsulecollider()
	{
		print("<---->"+thisCapsuleCollider.center.y);
		// Moves the collider center's Y to the enemy's collider height in world terms and keeps
		// the original X and Z.
		thisCapsuleCollider.center = new Vector3(capsulecollidercenter.x, existShootBiont.GetComponent<CapsuleCollider>().center.y - (transform.position.y - existShootBiont.transform.position.y), capsulecollidercenter.z);
	}

	//attack enemy
	private void ToAttack(Biont tar)
	{
		// A new target is taken only from Attack, Stand or Move, so Hurt, Skill and Dead do not
		// switch to attacking.
		if ((curStateType == StateEnum.Attack) || (curStateType == StateEnum.Stand) || (curStateType == StateEnum.Move))
		{
			enemytar = tar;
			SetState(StateEnum.Attack);
		}



	}

	void OnCollisionEnter(Collision collisionInfo)
	{

	}

	/// <summary>
	/// check angryvalue
	/// </summary>
	private void checkangryvalue()
	{
		// Clamps anger to the full value; the skill fires and the meter resets only when a target
		// exists, otherwise it stays full.
		if (angryvalue >= angryvaluefull)
		{
			angryvalue = angryvaluefull;
		}
		if (angryvalue == angryvaluefull && existShootBiont)
		{
			angryvalue = 0;
			DoSkill();
		}
	}

	private void resetSkillSpeed()
	{
		skillattackspeed = attackspeed;
	}

	/// <summary>
	/// Only hejindantou has a skill; the other types do nothing, although checkangryvalue still
	/// resets anger for them.
	/// </summary>
	private void DoSkill()
	{
		switch (tankTpye)
		{
			case tankTypeEnum.pikache:
				break;
			case tankTypeEnum.tuituji:
				break;
			case tankTypeEnum.hejindantou:
				{
					HejindantouSkill();
				}
				break;
			case tankTypeEnum.zuantou:
				break;
			case tankTypeEnum.jiqiren:
				break;
			default:
				break;
		}
	}

	private void HejindantouSkill()
	{

		// The Skill state is entered on every trigger, but the skill object is restarted only
		// while isskillalready is true. Within this class only Start sets it back to true.
		SetState(StateEnum.Skill);
		if (isskillalready)
		{
			// Turning the object off and on again restarts its enabling logic even if it was
			// already active.
			followTskill.gameObject.SetActive(false);
			followTskill.gameObject.SetActive(true);
			isskillalready = false;
		}

	}

	private void SetState(StateEnum stateEnum)
	{
		// Dead is terminal: no other state, including Dead again, is applied.
		switch (curStateType)
		{
			case StateEnum.Dead:
				return;
			default:
				SetAnimParam(stateEnum);
				break;
		}
	}

	/// <summary>
	/// stop last ani
	/// </summary>
	private void stopcurAni()
	{
		// Clears the animator bool of the state being left and restores the speed that attack may
		// have changed.
		switch (curStateType)
		{
			case StateEnum.Skill:
				myAnimator.SetBool("isskill", false);
				break;
			case StateEnum.Attack:
				myAnimator.SetBool("isattacking", false);
				break;
			case StateEnum.Move:
				myAnimator.SetBool("ismoving", false);
				break;
			case StateEnum.Stand:
				myAnimator.SetBool("isstand", false);
				break;
			case StateEnum.Hurt:
				myAnimator.SetBool("ishurting", false);
				break;
			case StateEnum.Dead:
				myAnimator.SetBool("isdead", false);
				break;
			default:
				break;
		}

		myAnimator.speed = anispeed;
	}

	private void SetAnimParam(StateEnum stateEnum)
	{
		switch (stateEnum)
		{
			case StateEnum.Attack:
				{
					// An Attack request during Hurt returns early and leaves curStateType as Hurt.
					if (curStateType == StateEnum.Hurt)
					{
						return;
					}

					stopcurAni();
					myAnimator.SetBool("isattacking", true);
				}
				break;
			case StateEnum.Move:
				{
					stopcurAni();
					myAnimator.SetBool("ismoving", true);
				}
				break;
			case StateEnum.Hurt:
				{
					stopcurAni();
					myAnimator.SetBool("ishurting", true);
				}
				break;
			case StateEnum.Skill:
				{
					stopcurAni();
					myAnimator.SetBool("isskill", true);
				}
				break;
			case StateEnum.Stand:
				{
					stopcurAni();
					myAnimator.SetBool("isstand", true);
				}
				break;
			case StateEnum.Dead:
				{
					stopcurAni();
					myAnimator.SetBool("isdead", true);
				}
				break;
			default:
				break;
		}
		curStateType = stateEnum;
	}

	private void ShootEnemy()
	{
		//qianghua
		for (int i = 0; i < qianghua.Length; i++)
		{
			qianghua[i].gameObject.SetActive(false);
			qianghua[i].gameObject.SetActive(true);
		}

		if (enemytar)
		{
			// Deals hurtval as a Red hit with no force, which turns the enemy red.
			enemytar.SetReceiveAttack(hurtval, Vector3.zero, false, HurtType.Red, 0, HurtEffectType.Normal);
		}
	}

	private void resetiscanshoot()
	{
		iscanshoot = true;
	}

	private void hurtfinish()
	{
		myAnimator.SetBool("ishurting", false);
	}

	private void SetCheckAnimState()
	{
		curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
		switch (curStateType)
		{
			case StateEnum.Move:
				break;
			case StateEnum.Stand:
				break;
			case StateEnum.Attack:
				{
					// While the Attack clip plays, the animator speed becomes 1 / pershoottime, so
					// 0.5 s gives speed 2. The shot fires once and the gate reopens after the same
					// interval.
					if (curAnimatorStateInfo.IsName("Attack") && (curStateType != StateEnum.Hurt))
					{
						if (pershoottime > 0)
						{
							myAnimator.speed = 1 / pershoottime;
						}
						if (iscanshoot)
						{
							iscanshoot = false;
							Invoke("resetiscanshoot", pershoottime);
							isAttackFire = false;
							ShootEnemy();


						}
					}
				}
				break;
			case StateEnum.Skill:
				// Skill and Hurt return to Stand once their clip has played through
				// (normalizedTime reaches 1).
				if (curAnimatorStateInfo.IsName("Skill") && (curAnimatorStateInfo.normalizedTime >= 1))
				{
					SetState(StateEnum.Stand);
				}
				break;
			case StateEnum.Hurt:
				if (curAnimatorStateInfo.IsName("Hurt") && (curAnimatorStateInfo.normalizedTime >= 1))
				{
					hurtfinish();
					SetState(StateEnum.Stand);
				}
				break;
			case StateEnum.Dead:
				// After the Dead clip ends, the tank clears the static reference and disables
				// itself, which triggers OnDisable and returns the HP bar.
				if (curAnimatorStateInfo.IsName("Dead") && (curAnimatorStateInfo.normalizedTime >= 1))
				{
					self = null;
					gameObject.SetActive(false);
				}
				break;
			default:
				break;
		}


	}

	/// <summary>
	/// debug control tank
	/// </summary>
	private void SetCheckKeyboard()
	{
		// Debug keys: K forces Attack, L sets anger to 100 (clamped next frame), and M enters Dead
		// without setting isDead or HP.
		if (Input.GetKey(KeyCode.K))
		{
			SetControlAttack();
		}
		else if (Input.GetKey(KeyCode.L))
		{
			angryvalue = 100;
		}
		else if (Input.GetKey(KeyCode.M))
		{
			SetState(StateEnum.Dead);
		}
	}

	public void SetControlAttack()
	{
		SetState(StateEnum.Attack);
	}

	public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit,HurtType hurtType, float debuffTm,HurtEffectType hurtEffectType)
	{
		// Anger is added before HP is checked, so a lethal hit still raises it.
		if (isDead)
		{
			return;
		}
		bodyhurtshow(hurtType, force);
		addAngryValue();
		curHp = curHp - attack;
		// At zero or less HP the tank marks itself dead first, so later hits return early, then
		// plays the death sound and explosion and enters Dead.
		if (curHp <= 0)
		{
			isDead = true;
			Data.self.SetPlayEffectAC(AttackAudioClip);
			TankDeadBom.GetComponent<ParticleSystem>().Play();

			SetState(StateEnum.Dead);
		}

	}

	private void addAngryValue()
	{
		angryvalue += angryadd;
	}

	private void bodyhurtshow(HurtType hurtType, Vector3 force)
	{
		// Red flashes the body tint; HardHurt plays the hurt state, which SetState ignores once
		// the tank is dead.
		if (hurtType == HurtType.Red)
		{
			turnRed();
		}
		else if (hurtType == HurtType.HardHurt)
		{
			SetState(FollowT.StateEnum.Hurt);
		}
	}

	public void turnRed()
	{
		for (int i = 0; i < followbody.Length; i++)
		{
			if (followbody[i])
			{
				// Tints each non-null body part's first material red at a quarter alpha, and
				// resetbodycol restores oldcol after 0.3 s.
				followbody[i].GetComponent<Renderer>().materials[0].SetColor("_TintColor", new Color(1.0f, 0.0f, 0.0f, 0.25f));
			}
		}
        Invoke("resetbodycol", 0.3f);
	}

	private void resetbodycol()
	{
		for (int i = 0; i < followbody.Length; i++)
		{
			followbody[i].GetComponent<Renderer>().materials[0].SetColor("_TintColor", oldcol);
		}
	}





}
