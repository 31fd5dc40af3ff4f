using System;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// The jobs inside a level. A level's scene is not written: each test builds the few objects it
// would hold (the start point, the side camera, a room, an enemy, a path) and drives the game's own classes.
public class CombatTests
{
	[Fact]
	public void JoystickMovesAttackFiresSkillsCoolDownHitsHurtAndDeathOpensRelive()
	{
		EnemyCreat room = null;
		StartLevel(1, () =>
		{
			GameFixture.BuildLevelScene();
			// one enemy that takes more than the 20 hits that fill the rage
			EnemyCreat.Wave tough = Enemies(1);
			tough.Enemys[0].Obj.GetComponent<LandEnemy>().baseblood = 400;
			room = BuildRoom("Room1", 40, false, tough);
		});
		Player tank = Player.self;
		float z = tank.myTF.position.z;

		// The finger held on the joystick, right of its centre: the tank drives right at RunSpeed until it is lifted.
		EngineHost.HoldTouch(true, new Vector2(400, 0));
		GamePanel.self.joystick.OnInitializePotentialDrag(new PointerEventData { position = new Vector2(400, 0) });
		GameFixture.Run("wait 1");
		Assert.InRange(tank.myTF.position.z - z, 9f, 11f);
		EngineHost.HoldTouch(false, Vector2.zero);
		GameFixture.Run("frames 2");
		z = tank.myTF.position.z;
		GameFixture.Run("wait 0.5");
		Assert.Equal(z, tank.myTF.position.z);

		// The attack button held in the room: the tank attacks and its gun takes bullets from the pool; each shot that
		// hits the enemy gives rage, and at full rage the special attack fires by itself and spends it.
		Contact(room, "OnTriggerEnter", tank.GetComponent<CapsuleCollider>());
		EngineHost.HoldTouch(true, new Vector2(1200, 100));
		GamePanel.self.AttackBtnDown();
		GameFixture.Run("wait 1.5");
		Assert.Equal(Player.StateEnum.Attack, tank.curStateType);
		Assert.NotEmpty(Bullets());
		GameFixture.RunUntil(() => tank.curStateType == Player.StateEnum.SpecialAttack, 20);
		Assert.Equal(0, tank.curAngry);
		GameFixture.RunUntil(() => Data.self.curAttakEnemyNum == 0, 20);
		EngineHost.HoldTouch(false, Vector2.zero);
		GameFixture.Run("wait 2");
		Assert.Equal(Player.StateEnum.Move, tank.curStateType);

		// A skill shows its object and starts the shared cool-down: the other skill waits for it.
		GamePanel.self.SetReleaseSkills(0);
		GamePanel.self.SetReleaseSkills(1);
		Assert.True(tank.MySkill[0].SkillTF.gameObject.activeSelf);
		Assert.False(tank.MySkill[1].SkillTF.gameObject.activeSelf);
		GameFixture.Run("wait 8.5");
		GamePanel.self.SetReleaseSkills(1);
		Assert.True(tank.MySkill[1].SkillTF.gameObject.activeSelf);

		// The plane's skill has its own cool-down; its effect comes from the pool.
		GamePanel.self.SetFollowCReleaseSkills(0);
		Assert.Equal(10f, GamePanel.self.followCSkillIsInCD[0]);
		Assert.NotNull(Data.self.objectPool.transform.Find("skilleffect"));

		// A hit takes its damage off Hp; a stun holds the controls for its time; a lethal hit opens the relive panel.
		GameFixture.Run("wait 1.5");
		int hp = tank.curHp;
		tank.SetReceiveAttack(15, Vector3.zero, true);
		Assert.Equal(hp - 15, tank.curHp);
		tank.SetReceiveAttack(5, Vector3.zero, false, HurtType.Stun, 1f);
		Assert.Equal(Player.StateEnum.Stun, tank.curStateType);
		Assert.True(tank.IsDisControl);
		GameFixture.Run("wait 1.5");
		Assert.Equal(Player.StateEnum.Move, tank.curStateType);
		tank.SetReceiveAttack(tank.curHp, Vector3.zero, false);
		Assert.True(tank.isDead);
		GameFixture.Run("wait 0.5");
		Assert.True(PanelGameRelive.bePanelActive());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void EnteringARoomClosesItsDoorsSpawnsItsWavesAndClearingTheLastRoomWins()
	{
		EnemyCreat room = null;
		StartLevel(1, () =>
		{
			GameFixture.BuildLevelScene();
			room = BuildRoom("Room1", 40, true, Enemies(2), Enemies(1));
		});
		Player tank = Player.self;
		GameObject doorIn = room.DoorTFs[0].gameObject;
		GameObject doorOut = room.DoorTFs[1].gameObject;
		Assert.False(doorIn.activeSelf);

		// The tank drives into the room: its entry door closes behind it and the first wave comes after FirstEnemyCreatTm.
		Contact(room, "OnTriggerEnter", tank.GetComponent<CapsuleCollider>());
		Assert.True(doorIn.activeSelf && doorOut.activeSelf);
		Assert.True(Data.self.isAttackMode);
		GameFixture.Run("wait 1");
		Assert.Equal(1, ChapterMgr.self.CurResucedEnemyWaveNum);
		Assert.Equal(2f, Data.self.curAttakEnemyNum);

		// The tank shoots them down as they come into view: each kill is a rescue and counts in the combo; the second
		// wave comes once the first is gone; the last room cleared opens its doors and wins the level.
		EngineHost.HoldTouch(true, new Vector2(1200, 100));
		GamePanel.self.AttackBtnDown();
		GameFixture.RunUntil(() => Data.self.isGameWin, 20);
		EngineHost.HoldTouch(false, Vector2.zero);
		Assert.Equal(3, ChapterMgr.self.CurResucedEnemyNum);
		Assert.InRange(ChapterMgr.self.CurEnemyComboNum, 1, 3);
		// The wave number (the wave now coming) is past the last of the room's two.
		Assert.Equal(3, ChapterMgr.self.CurResucedEnemyWaveNum);
		Assert.False(doorIn.activeSelf || doorOut.activeSelf);
		Assert.True(GamePanel.self.beGameWinAni);

		// A coin the enemies dropped, picked up by the tank: silver adds 1, gold 3.
		Coin coin = Data.self.objectPool.GetComponentsInChildren<Coin>().First();
		int coins = (int)Data.self.saveCoin;
		var touch = new Collision();
		typeof(Collision).GetProperty("gameObject").SetValue(touch, tank.gameObject);
		Contact(coin, "OnCollisionEnter", touch);
		Assert.Equal(coins + (coin._coinEnum == Coin.CoinEnum.SilverCoin ? 1 : 3), (int)Data.self.saveCoin);
		Assert.False(coin.gameObject.activeSelf);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ABossWaveWarnsThenTheBossBarFollowsItsHpAndItsDeathClearsTheRoom()
	{
		Boss1 boss = null;
		EnemyCreat room = null;
		StartLevel(9, () =>
		{
			GameFixture.BuildLevelScene();
			var prefab = (GameObject)Resources.Load("Boss1");
			// Saved inactive, as the pool's enemies are: it wakes once, when the room shows it.
			prefab.SetActive(false);
			boss = prefab.GetComponent<Boss1>();
			boss.bossType = BossType.Boss1;
			boss.baseblood = 15000;
			boss.MoveSpeed = 10;
			boss.bossEndPosOfView = 0.5f;
			room = BuildRoom("BossRoom", 40, true, Boss(prefab));
		});
		Contact(room, "OnTriggerEnter", Player.self.GetComponent<CapsuleCollider>());
		GameFixture.Run("wait 1");
		Assert.True(GamePanel.self.BossComePanel.gameObject.activeSelf);

		// After its warning the boss comes: the bar shows its Hp in layers of the chapter's BossHpOfOne (7500).
		GameFixture.Run("wait 2");
		boss = Data.self.objectPool.GetComponentsInChildren<Boss1>().Single();
		Assert.True(GamePanel.self.bossHp.gameObject.activeSelf);
		Assert.Equal("100%", GamePanel.self.bossHp.hpB.text);
		GameFixture.Run("wait 4");
		Assert.False(Player.self.IsDisControl);
		boss.SetReceiveAttack(3750, Vector3.zero, false, HurtType.Red, 0, HurtEffectType.Normal);
		Assert.Equal("75%", GamePanel.self.bossHp.hpB.text);
		Assert.Equal(0.5f, GamePanel.self.bossHp.hpTop.fillAmount);
		boss.SetReceiveAttack(11250, Vector3.zero, false, HurtType.Red, 0, HurtEffectType.Normal);
		Assert.False(GamePanel.self.bossHp.gameObject.activeSelf);

		// Its death ends the boss wave: the last room is clear and the level is won.
		GameFixture.Run("wait 2");
		Assert.False(boss.gameObject.activeSelf);
		Assert.True(Data.self.isGameWin);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void EachKindOfEnemyAndBossComesInItsRoomAttacksAndDies()
	{
		// Chapter 15, 强哥's (its robots read their Hp layers from it).
		StartLevel(14, GameFixture.BuildLevelScene);
		Collider tank = Player.self.GetComponent<CapsuleCollider>();
		// The kinds the chapters use besides the ground enemy, Boss1 and the fly boss (the tests above), each in a room
		// of its own, with what happens as it comes and what shows it attacking; each is shot down, and its room clears.
		// The small robot's big one comes on its death, in its room.
		Func<Biont, bool> attacks = b => ((Enemy)b).curStateType == Enemy.StateEnum.Attack;
		int hp = 0;
		var kinds = new (string kind, EnemyCreat.Wave wave, Action<Biont> comes, Func<Biont, bool> attacking)[]
		{
			("SkyEnemy", One("SkyEnemy"), null, attacks), ("Monster1", One("Monster1"), null, attacks),
			("Monster2", One("Monster2"), null, attacks), ("Monster3", One("Monster3"), null, attacks),
			("Monster4", One("Monster4"), null, attacks), ("Monster5", One("Monster5"), null, attacks),
			// its entrance clip's event (every body is seen here, so the entrance is skipped) ends its invincibility
			("Monster6", One("Monster6"), b => ((Enemy)b).setcurstate(), attacks),
			("Monster7", One("Monster7"), null, attacks), ("Monster8", One("Monster8"), null, attacks),
			("Monster9", One("Monster9"), null, attacks),
			// it hurts the plane that touches it
			("EliteEnemy", One("EliteEnemy"), b => { hp = FollowC.self.curHp; Contact(b, "OnTriggerEnter", FollowC.self.GetComponent<CapsuleCollider>()); },
				b => FollowC.self.curHp < hp),
			("Boss0_0", Boss((GameObject)Resources.Load("Boss0_0")), null, b => ((Boss0_0)b).curStateEnum == Boss0_0.StateEnum.RightAttack),
			("Boss0_1", null, null, b => ((Boss0_1)b).curStateEnum == Boss0_1.StateEnum.Attack),
		};
		EnemyCreat room = null;
		Func<bool> cleared = () => !room.DoorTFs[1].gameObject.activeSelf;
		foreach (var (kind, wave, comes, attacking) in kinds)
		{
			if (wave != null)
			{
				// the room before is clear: its doors open
				GameFixture.RunUntil(() => room == null || cleared(), 5);
				room = BuildRoom(kind + "Room", 40, false, wave);
				Contact(room, "OnTriggerEnter", tank);
			}
			Biont enemy = null;
			GameFixture.RunUntil(() => (enemy = Data.self.objectPool.GetComponentsInChildren<Biont>().FirstOrDefault(b => b.GetType().Name == kind)) != null, 10);
			comes?.Invoke(enemy);
			GameFixture.RunUntil(() => attacking(enemy), 20);
			enemy.SetReceiveAttack(100000, Vector3.zero, false);
			GameFixture.RunUntil(() => !enemy.gameObject.activeSelf, 5);
		}
		GameFixture.RunUntil(cleared, 5);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheFlyBossFleesToTheSkyThePlaneTakesOverFliesItsWavesAndShootsTheBossDownToWin()
	{
		EnemyCreat room = null;
		StartLevel(4, () =>
		{
			GameFixture.BuildLevelScene();
			BuildFlyStage();
			room = BuildRoom("BossRoom", 40, true, Boss((GameObject)Resources.Load("BossFly")));
		});
		// The plane's fly-in camera looks at it from the side, as the ground camera does.
		FollowC.self.flyInCamera.transform.eulerAngles = new Vector3(0, -90, 0);

		// The tank enters the boss room: after the warning the fly boss drives in, changes and taunts.
		Contact(room, "OnTriggerEnter", Player.self.GetComponent<CapsuleCollider>());
		BossFly boss = null;
		GameFixture.RunUntil(() => (boss = Data.self.objectPool.GetComponentsInChildren<BossFly>().SingleOrDefault()) != null && !boss.BeInvincible, 15);
		Assert.Equal(BossFlyState.T_LandIdle, boss.curEnemyState);

		// Hit below half its Hp it taunts, gasses and rises; the fly lines (Path_FlySky) then open the fly stage: the
		// plane takes off (its FlyShoot_Fly clip), the sky takes the ground's place and the tank leaves the scene.
		boss.SetReceiveAttack(2000, Vector3.zero, false);
		GameFixture.RunUntil(() => boss.curEnemyState == BossFlyState.T_SkyIdle, 10);
		Assert.True(PanelStoryDialog.bePanelActive());
		GameFixture.RunUntil(() => Data.self.beFlyModel, 10);
		Assert.Equal(FlyModelState.Fly_Start, FlyShootModel.self.curFlyModelState);
		GameFixture.RunUntil(() => FlyShootModel.self.curFlyModelState == FlyModelState.Fly_Idle, 3);
		Assert.False(Player.self.gameObject.activeSelf);

		// Up there it gasses (the script of its SkyGas states) and flees with its camera; the fly-move lesson shows
		// for its 3 s, then its lines; the plane's ready clip, then the run: the player steers it and it shoots, and
		// the fly waves start.
		GameFixture.RunUntil(() => boss.curEnemyState == BossFlyState.T_SkyGas, 3);
		StateScript(new Animator_BossFlyGas(), boss.GetAnimator(), "SkyGas_01", "SkyGas_02", "SkyGas_03");
		GameFixture.RunUntil(PanelTeach.bePanelActive, 3);
		Assert.Equal(TeachEnum.Teach_FlyModelMove, PanelTeach.self.teachEnum);
		Assert.False(boss.gameObject.activeSelf);
		GameFixture.RunUntil(() => FlyShootModel.self.curFlyModelState == FlyModelState.Fly_Run, 20);
		Assert.True(FollowC.self.BeFlyShoot());
		Assert.True(FlyShootModel.self.flyEnemyWave.activeSelf);

		// Wave 1: its enemy flies its path (two nodes ahead of where it spawned) and leaves at the end.
		GameFixture.RunUntil(() => FlyEnemyWaveCreat.CurFlyEnemyNum == 1, 5);
		SpecialEnemy first = FlyEnemyWaveCreat.enemyList[0].GetComponent<SpecialEnemy>();
		Vector3 spawned = first.myTF.position;
		GameFixture.Run("wait 0.2");
		Assert.True(first.myTF.position.z < spawned.z);
		GameFixture.RunUntil(() => !first.gameObject.activeSelf, 5);
		Assert.InRange(Vector3.Distance(spawned + new Vector3(0, 5, -20), first.myTF.position), 0f, 1f);

		// Wave 2, after its wait: the boss flies back in; at its path's taunt node it taunts, then throws an enemy
		// (its attack states' script drives the throw).
		GameFixture.RunUntil(() => boss.gameObject.activeSelf && boss.curEnemyState == BossFlyState.T_Attack1, 10);
		Animator model = boss.GetAnimator();
		var attack = new BossAttackThrow();
		attack.OnStateEnter(model, model.GetCurrentAnimatorStateInfo(0), 0);
		GameFixture.RunUntil(() =>
		{
			attack.OnStateUpdate(model, model.GetCurrentAnimatorStateInfo(0), 0);
			return boss.curEnemyState == BossFlyState.T_SkyMove;
		}, 5);
		Assert.Contains(Data.self.curSkyEnemyBionts, b => b is SpecialEnemy);

		// Shot at, it offers the robot plane's trial below 80% (taken: the robot plane flies on) and the plane's skill
		// lesson below half (ended by the skill's button); shot down, its death states' script makes it fall, the last
		// wave is clear and the level won.
		boss.SetReceiveAttack(1000, Vector3.zero, false);
		Assert.True(PanelTryUseRole.bePanelActive());
		GameFixture.Run("click btnTry_YG", "wait 1");
		Assert.Equal(4, FollowC.self.id);
		boss.SetReceiveAttack(1000, Vector3.zero, false);
		Assert.Equal(TeachEnum.Teach_FlyModelSkill, PanelTeach.self.teachEnum);
		GamePanel.self.SetFlySkill();
		Assert.False(PanelTeach.bePanelActive());
		boss.SetReceiveAttack(boss.curHp, Vector3.zero, false);
		StateScript(new Animator_BossFlyDeadReady(), model, "DeadReady1", "DeadReady2", "DeadReady3");
		GameFixture.RunUntil(() => Data.self.isGameWin, 5);
		Assert.False(boss.gameObject.activeSelf);
		Assert.True(GamePanel.self.beGameWinAni);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AFlyEnemyTakenAgainFromThePoolStaysUntilItHasBeenSeen()
	{
		StartLevel(1, GameFixture.BuildLevelScene);
		Camera cam = Camera.main;
		Vector3 seen = cam.ScreenToWorldPoint(new Vector3(640, 360, 20));
		Vector3 offScreen = cam.ScreenToWorldPoint(new Vector3(6000, 360, 20));
		var prefab = (GameObject)Resources.Load("SpecialEnemy");

		// A first life: seen, then out of the camera's rect, it leaves.
		GameObject enemy = Data.self.objectPool.SetSpawn(prefab, seen, Quaternion.identity);
		GameFixture.Run("frames 2");
		enemy.transform.position = offScreen;
		GameFixture.Run("frames 2");
		Assert.False(enemy.activeSelf);

		// The same object spawned again off the screen waits to come into view.
		Assert.Same(enemy, Data.self.objectPool.SetSpawn(prefab, offScreen, Quaternion.identity));
		GameFixture.Run("frames 2");
		Assert.True(enemy.activeSelf);
	}

	[Fact]
	public void TheBackgroundFollowsTheCamerasRiseByItsShare()
	{
		StartLevel(1, GameFixture.BuildLevelScene);
		var bg = new GameObject("bg").AddComponent<BgMoveWithCamera>();
		bg.bgMoveY = 0.5f;
		GameFixture.Run("frames 2");
		float y = bg.transform.localPosition.y, cameraY = CameraMgr.self.transform.position.y;
		// The tank climbs 2 m: the camera follows it up, the background half as far.
		Player.self.transform.position += new Vector3(0, 2, 0);
		GameFixture.Run("wait 2");
		float rise = CameraMgr.self.transform.position.y - cameraY;
		Assert.InRange(rise, 1.5f, 2.5f);
		Assert.Equal(y + rise / 2, bg.transform.localPosition.y, 3);
	}

	[Fact]
	public void EndlessRunsItsRoadsWavesChestsAndStationWhoseFirstRepairIsFree()
	{
		EndLessModeMgr mgr = StartEndless();
		Player tank = Player.self;
		Assert.True(Data.self.endlessMode);
		Assert.Equal(4, EnargyMgr.self.curEnargy);
		// The roads: roadLimit - 1 pieces, each put at the end of the one before; a road's trigger adds the next.
		Assert.Equal(3, mgr.loadedRoadList.Count);
		Assert.Equal(100f, mgr.loadedRoadList[2].transform.position.z);
		Contact(mgr.loadedRoadList[0].GetComponent<SingleRoad>().trigger, "OnTriggerEnter", tank.GetComponent<CapsuleCollider>());
		Assert.Equal(4, mgr.loadedRoadList.Count);

		// 20 to 30 m on, the first wave comes ahead of the tank; its room cleared, the chest credits its coins once.
		Drive(3);
		Assert.Equal(1, mgr.waveNum);
		EnemyCreat room = mgr.GetComponentsInChildren<EnemyCreat>().Single();
		Contact(room, "OnTriggerEnter", tank.GetComponent<CapsuleCollider>());
		EngineHost.HoldTouch(true, new Vector2(1200, 100));
		GamePanel.self.AttackBtnDown();
		int coins = (int)Data.self.saveCoin;
		GameFixture.RunUntil(() => PanelEndLessGetTreasure.bePanelActive(), 20);
		EngineHost.HoldTouch(false, Vector2.zero);
		Assert.False(room.gameObject.activeInHierarchy);
		GameFixture.RunUntil(() => !PanelEndLessGetTreasure.bePanelActive(), 10);
		int credited = Data.self.endLessRewardItemData[0];
		Assert.True(credited > 0);
		Assert.Equal("X" + credited, PanelEndLessGetTreasure.self.rewardNumTX[0].text);
		Assert.Equal(coins + credited, (int)Data.self.saveCoin);
		Assert.Equal(2, Data.self.tankDebris[2]);
		GameFixture.Run("wait 2");
		Assert.Equal(coins + credited, (int)Data.self.saveCoin);
		Assert.False(tank.IsDisControl);

		// After the wave a supply station comes (every 1 wave here): it drives in, then its panel offers the repair of
		// the damaged tank, free the first time, and it goes when the tank drives on; the next wave follows.
		tank.SetReceiveAttack(30, Vector3.zero, false);
		Drive(0.7f);
		Assert.True(mgr.stationObj.activeSelf);
		Drive(0.7f);
		Assert.True(tank.IsDisControl);
		// The station's animation (StationAni, a state script of its controller) gives the controls back on Idle1.
		mgr.SetIsStationAni(false);
		Drive(0.7f);
		Assert.True(PanelSupply.bePanelActive());
		Assert.Equal(0f, Time.timeScale);
		GameFixture.Run("wait 1", "click btnRepair");
		GameFixture.RunUntil(() => !PanelSupply.bePanelActive(), 5);
		Assert.Equal((int)Data.self._savePlayers[Data.self.curPlayerI].MaxHp, tank.curHp);
		Assert.Equal(coins + credited, (int)Data.self.saveCoin);
		Assert.Equal(1f, Time.timeScale);
		Drive(0.7f);
		Assert.False(mgr.stationObj.activeSelf);
		Drive(3);
		Assert.Equal(2, mgr.waveNum);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AnEndlessRunEndsOnTheSettleScreenWhichReturnsToTheGarage()
	{
		// A player who has had the death tutorial (Teach_Dead_UP, slot 6), which holds the relive panel otherwise.
		EndLessModeMgr mgr = StartEndless(("teachTimes7", -2));
		Drive(1.5f);
		float driven = mgr.moveDistance;
		Assert.InRange(driven, 14f, 16f);

		// The tank dies; its relive panel's back button opens the endless result: the distance, the stations
		// passed and the rescued, counted up while the game is paused.
		Player.self.SetReceiveAttack(Player.self.curHp, Vector3.zero, false);
		GameFixture.Run("wait 0.5", "click PanelGameRelive(Clone)/btnBack");
		Assert.True(PanelEndLessSettle.bePanelActive());
		GameFixture.Run("wait 3");
		Assert.Equal("1.前进" + (int)driven + "米", PanelEndLessSettle.self.settleTarget.targetTexts[0].text);
		Assert.Equal("2.通过第0站", PanelEndLessSettle.self.settleTarget.targetTexts[1].text);
		Assert.Equal(0, (int)Data.self._savePlayers[Data.self.curPlayerI].Hp);

		// Back: the level is thrown away (Clear) and the tank garage opens, out of endless mode.
		GameFixture.Run("click PanelEndLessSettle(Clone)/btnBack", "wait 3");
		Assert.Equal("Clear", GameStart.SceneName);
		Assert.True(PanelSelectTank.bePanelActive());
		Assert.False(Data.self.endlessMode);
		Assert.False(GamePanel.bePanelActive());
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// A new player at the chapter map (the garages load the object pool), then chapter chapterI started as its
	/// goal's start button does, with scene as the objects of its scene; runs until the opening lines have played.
	/// </summary>
	static void StartLevel(int chapterI, Action scene)
	{
		GameFixture.BootToMainMenu();
		GameFixture.ToChapterMap();
		EngineHost.RegisterScene(ChapterMgr.self.chaptersCtrl[chapterI].chapterName, scene);
		Data.self.selectChapterI = chapterI;
		ChapterMgr.self.loadGameLevel(chapterI);
		GameFixture.RunUntil(() => ChapterMgr.self.GameStart, 30);
		// The tank prefab sits on the Player layer (rooms, coins and triggers check it); the plane carries the Player tag
		// (the fly enemies hurt what has it on touch).
		Player.self.gameObject.layer = Data.self.playerLayer;
		FollowC.self.gameObject.tag = "Player";
	}

	/// <summary> A room's wave of one enemy of that kind (its prefab). </summary>
	static EnemyCreat.Wave One(string kind)
	{
		return new EnemyCreat.Wave { Enemys = new[] { new EnemyClass { Obj = (GameObject)Resources.Load(kind) } }, BossEnemys = new EnemyCreat.BossClass[0] };
	}

	/// <summary> A room's boss wave: prefab comes after the warning. </summary>
	static EnemyCreat.Wave Boss(GameObject prefab)
	{
		return new EnemyCreat.Wave { Enemys = new EnemyClass[0], BossEnemys = new[] { new EnemyCreat.BossClass { Obj = prefab } } };
	}

	/// <summary>
	/// A state script of a boss's animator controller (there are no controllers here): each of the states entered in
	/// turn and run at the end of its clip, where the script sets the parameter that takes the controller on.
	/// </summary>
	static void StateScript(StateMachineBehaviour script, Animator animator, params string[] states)
	{
		foreach (string state in states)
		{
			animator.Play(state, 0, 1f);
			script.OnStateEnter(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
			script.OnStateUpdate(animator, animator.GetCurrentAnimatorStateInfo(0), 0);
		}
	}

	/// <summary> A physics message (a trigger or a collision) to target, as the physics engine sends it. </summary>
	internal static void Contact(Component target, string message, object other)
	{
		target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.Invoke(target, new[] { other });
	}

	/// <summary> The player's bullets out of the object pool. </summary>
	static FlyBullet0[] Bullets()
	{
		return Data.self.objectPool.GetComponentsInChildren<FlyBullet0>();
	}

	/// <summary> The finger held right on the joystick for seconds: the tank drives right. </summary>
	static void Drive(float seconds)
	{
		EngineHost.HoldTouch(true, new Vector2(400, 0));
		GamePanel.self.joystick.OnInitializePotentialDrag(new PointerEventData { position = new Vector2(400, 0) });
		GameFixture.Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
		EngineHost.HoldTouch(false, Vector2.zero);
		GameFixture.Run("frames 1");
	}

	/// <summary> A wave of count ground enemies, one every half second. </summary>
	static EnemyCreat.Wave Enemies(int count)
	{
		var enemy = (GameObject)Resources.Load("LandEnemy");
		enemy.SetActive(false);
		LandEnemy e = enemy.GetComponent<LandEnemy>();
		e.baseblood = 20;
		e.MoveSpeed = 10;
		e.canAttackDis = 2;
		e.MinDropGold = 1;
		e.MaxDropGold = 2;
		Coin silver = e.silverCoinObj.AddComponent<Coin>();
		silver._coinEnum = Coin.CoinEnum.SilverCoin;
		silver.WaitForMoveTm = 10;
		e.goldCoinObj.AddComponent<Coin>().WaitForMoveTm = 10;
		return new EnemyCreat.Wave
		{
			Enemys = Enumerable.Range(0, count).Select(i => new EnemyClass { Obj = enemy, NextTime = 0.5f }).ToArray(),
			BossEnemys = new EnemyCreat.BossClass[0],
		};
	}

	/// <summary> A room of the level: its trigger from z to z + 30, the entry door open, the exit door shut. </summary>
	static EnemyCreat BuildRoom(string name, float z, bool last, params EnemyCreat.Wave[] waves)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = new Vector3(0, 0, z);
		var doorIn = new GameObject("doorIn");
		doorIn.transform.SetParent(go.transform, false);
		doorIn.SetActive(false);
		var doorOut = new GameObject("doorOut");
		doorOut.transform.SetParent(go.transform, false);
		doorOut.transform.localPosition = new Vector3(0, 0, 30);
		go.AddComponent<BoxCollider>().isTrigger = true;
		EnemyCreat room = go.AddComponent<EnemyCreat>();
		room.DoorTFs = new[] { doorIn.transform, doorOut.transform };
		room.EnemyWaves = waves;
		room.isEndAttackRoom = last;
		go.SetActive(true);
		return room;
	}

	/// <summary>
	/// The fly stage of a level: the FlyShootModel (its camera, backgrounds and waves wait for the fly mode) with its
	/// side camera and the plane's spot, and its two waves: one enemy on a path of three nodes, then the fly boss back
	/// on a path that has it taunt at its second node.
	/// </summary>
	static void BuildFlyStage()
	{
		var model = new GameObject("FlyShootModel");
		model.SetActive(false);
		model.transform.position = new Vector3(0, 200, 0);
		FlyShootModel fly = model.AddComponent<FlyShootModel>();
		fly.targetPos = Child(model, "targetPos").transform;
		GameObject cam = Child(model, "thisCamera");
		cam.transform.localPosition = new Vector3(20, 0, 0);
		cam.transform.eulerAngles = new Vector3(0, -90, 0);
		cam.tag = "MainCamera";
		fly.thisCamera = cam.AddComponent<Camera>();
		fly.brackGround = Child(model, "brackGround");
		fly.flyCloud = Child(model, "flyCloud");
		fly.BrackGroundCamera = Child(model, "BrackGroundCamera");
		fly.flyEnemyWave = Child(model, "flyEnemyWave");
		FlyEnemyWave waves = fly.flyEnemyWave.AddComponent<FlyEnemyWave>();
		waves.enemyCreatWaves = new[] { FlyWave(fly.flyEnemyWave, "wave1"), FlyWave(fly.flyEnemyWave, "wave2") };

		GameObject bossPath = FlyPath("BossPath", new Vector3(0, 0, -5), new Vector3(0, 0, -300));
		PathPointItem taunt = bossPath.transform.Find("node1").GetComponent<PathPointItem>();
		taunt.BeChangeAni = true;
		taunt.changeAnimaType = new ChangeAnimaType { bossFlyST = BossFlyState.T_Happy1 };
		FlyWaveOf(waves.enemyCreatWaves[0], (GameObject)Resources.Load("SpecialEnemy"), FlyPath("FlyPath", new Vector3(0, 0, -10), new Vector3(0, 5, -20)));
		FlyWaveOf(waves.enemyCreatWaves[1], (GameObject)Resources.Load("BossFly"), bossPath);
		model.SetActive(true);
	}

	/// <summary> A path (a prefab of the path pool) from its start through the nodes at these local positions. </summary>
	static GameObject FlyPath(string name, params Vector3[] nodes)
	{
		var path = new GameObject(name);
		path.SetActive(false);
		Child(path, "mover").AddComponent<PathController>();
		Child(path, "node0").AddComponent<PathPointItem>();
		for (int i = 0; i < nodes.Length; i++)
		{
			Child(path, "node" + (i + 1)).AddComponent<PathPointItem>().transform.localPosition = nodes[i];
		}
		return path;
	}

	/// <summary> The wave's one enemy, shown after half a second at the right of the view, on path. </summary>
	static void FlyWaveOf(FlyEnemyWaveCreat wave, GameObject enemy, GameObject path)
	{
		wave.waitTime = 0.5f;
		wave.enemyCreats = new[]
		{
			new EnemyInitial
			{
				enemyObj = enemy, CreatPositionOfViewX = 0.8f, CreatPositionOfViewY = 0.5f,
				movePaths = new System.Collections.Generic.List<AddMovePath> { new AddMovePath { movePath = path.transform } },
			},
		};
	}

	/// <summary> A fly wave under parent, inactive until FlyEnemyWave starts it. </summary>
	static FlyEnemyWaveCreat FlyWave(GameObject parent, string name)
	{
		GameObject go = Child(parent, name);
		go.SetActive(false);
		return go.AddComponent<FlyEnemyWaveCreat>();
	}

	/// <summary> A new object under parent. </summary>
	static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>
	/// A new player at the chapter map, the endless goal (its button shows once chapter 5 is passed) and its start
	/// button, with the endless scene built by BuildEndless; runs until the opening lines have played.
	/// </summary>
	static EndLessModeMgr StartEndless(params (string key, int value)[] saved)
	{
		EndLessModeMgr mgr = null;
		// a player who has passed chapter 5, for whom the chapter map shows its endless button
		(string, int)[] passedChapterFive = { ("savePassChapterI", 4), ("selectChapterI", 4) };
		GameFixture.BootToMainMenu(GameFixture.SavedPrefs(passedChapterFive.Concat(saved).ToArray()));
		GameFixture.ToChapterMap();
		EngineHost.RegisterScene("EndLess", () => mgr = BuildEndless());
		GameFixture.Run("click btnWuJin", "wait 2", "click btnEndless");
		GameFixture.RunUntil(() => ChapterMgr.self.GameStart, 30);
		Player.self.gameObject.layer = Data.self.playerLayer;
		return mgr;
	}

	/// <summary>
	/// The endless scene: the start point and camera, and its EndLessModeMgr with the pieces it shows by name: a road
	/// of 50 m, a wave (a room of one enemy), the supply station (after every wave) and the distance sign.
	/// </summary>
	static EndLessModeMgr BuildEndless()
	{
		GameFixture.BuildLevelScene();
		var go = new GameObject("EndLessModeMgr");
		go.SetActive(false);
		EndLessModeMgr mgr = go.AddComponent<EndLessModeMgr>();
		mgr.roadLimit = 4;
		mgr.randomRoad = "road";
		mgr.randomEnemy = "wave";
		mgr.door = Child(go, "door").transform;
		mgr.levelOrigion = 1;
		mgr.levelStep = 1;
		mgr.randomStationData = new SupplyRandomStationClass
		{
			waveNumMin = 1, waveNumMax = 2, creatMileMin = 5, creatMileMax = 6, animationMileMin = 5, animationMileMax = 6,
			showPanelMileMin = 5, showPanelMileMax = 6, destoryMileMin = 5, destoryMileMax = 6, type = new[] { StationType.Type1 },
		};

		GameObject road = Child(go, "road");
		SingleRoad single = road.AddComponent<SingleRoad>();
		single.lastRoad = Child(road, "lastRoad").transform;
		single.lastRoad.localPosition = new Vector3(0, 0, 50);
		single.trigger = Child(road, "trigger").AddComponent<RoadCreatTrigger>();

		GameObject wave = Child(go, "wave");
		GameObject rooms = Child(wave, "rooms");
		EnemyCreat room = BuildRoom("room", 10, true, Enemies(1));
		room.transform.SetParent(rooms.transform, false);

		GameObject station = Child(go, "station");
		station.AddComponent<Station>();
		GameObject sign = Child(go, "RoadSigns");
		sign.AddComponent<RoadSigns>();
		EngineHost.FillPlaceholder(station);
		EngineHost.FillPlaceholder(sign);
		sign.GetComponent<RoadSigns>().icon = new[] { Child(sign, "icon") };
		mgr.prefabList = new System.Collections.Generic.List<GameObject> { road, wave, station, sign };
		go.SetActive(true);
		return mgr;
	}
}
