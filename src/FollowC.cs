/*
 * Drives a companion plane that follows the player along the world z axis, picks the nearest
 * enemy, fires timed bursts, takes damage, dies and can be revived. It also runs a separate
 * fly-shoot mode in which the player steers the plane by touch or mouse. Awake caches components.
 * OnEnable runs doonenable, which loads HP and level from the save slot for id, spawns an HP bar
 * and places the plane next to Player.self. Each Update first plays the entry slide, then stops
 * while isstandby is set. Otherwise it chooses between ground following or attacking and fly-mode
 * steering, and polls the Animator to advance the state machine. Every state change goes through
 * SetState, EtoSetState or SetAnimParam. These clear the previous Animator flag with stopcurAni
 * before raising the new one, and they share curStateType, isstandby, existShootBiont and the
 * static self with the movement, attack and damage code.
 */
using DG.Tweening;
using DG.Tweening.Core.Easing;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FollowC : Biont
{
    /// <summary>
    /// The numeric order matters because checkStateiscanchange compares values with &lt;=. For
    /// example, from SpecialStand (9) a SetState(Stand = 0) call is refused, while SetState(Dead =
    /// 11) is accepted. Reordering or inserting members changes which transitions are blocked. The
    /// FlyShoot members drive the Animator integer "State" through the mapping in SetAnimParam, and
    /// that mapping does not follow this order: Attack is 4 and Idle is 5.
    /// </summary>
    public enum StateEnum
    {
        Stand = 0,
        Move = 1,
        MoveBack = 2,
        ToFly = 3,
        Attack = 4,
        Skill = 5,
        Hurt = 6,
        Special = 7,
        SpecialHurt = 8,
        SpecialStand = 9,
        SpecialFly = 10,
        Dead = 11,
        FlyShoot_Fly = 12,
        FlyShoot_In = 13,
        FlyShoot_Ready = 14,
        FlyShoot_Idle = 15,
        FlyShoot_Attack = 16,
        FlyShoot_Hurt = 17,
        FlyShoot_Try = 18,
    }

    public int angryadd;
    private StateEnum curStateType;

    /// <summary>
    /// doonenable overwrites this with weilai on every enable, so a value set in the Inspector is
    /// replaced before DoSkill reads it.
    /// </summary>
    public planeTypeEnum planeTpye;

    /// <summary>
    /// DoSkill gives behaviour only to penqi and weilai; the other members reach a case that does
    /// nothing.
    /// </summary>
    public enum planeTypeEnum
    {
        pingtou,
        zhishengji,
        penqi,
        feidie,
        weilai,
    }

    private int attack;
    private int life;

    private bool iscanshoot;
    /// <summary>
    /// Copied into skillattackspeed on enable and again by resetSkillSpeed, so it acts as the
    /// baseline the penqi skill temporarily multiplies.
    /// </summary>
    [System.NonSerialized]
    public int attackspeed;

    [System.NonSerialized]
    public int skillattackspeed;

    /// <summary>
    /// Raised by addAngryValue. checkangryvalue clamps it to angryvaluefull and empties it once it
    /// is full while a target exists.
    /// </summary>
    private int angryvalue;
    public int angryvaluefull;

    /// <summary>
    /// Points to the most recently enabled instance, because doonenable assigns it. fixGunAngle and
    /// the touch-move code read through self rather than this, so with two instances enabled they
    /// act on the latest one.
    /// </summary>
    public static FollowC self;
    /// <summary>
    /// Defaults to Player.self in doonenable and can be replaced through setPlayerself. autoMove
    /// does nothing while it is null.
    /// </summary>
    private Player playerself;

    [System.NonSerialized]
    public Vector3 enemytarpos;

    /// <summary>
    /// Signed gun angle in degrees, written by fixGunAngle. It is negated when the target is above
    /// the plane, and 90 is added when the gun is rotated.
    /// </summary>
    [System.NonSerialized]
    public float ang;

    /// <summary>
    /// Z gap kept from the player. It sets the spawn position, is the target gap in fixpos, is the
    /// centre of the ±1 band in checkisFlyOf, and marks where iswaiting clears. Together with
    /// adddistanceWithHero it also bounds randdis.
    /// </summary>
    public int distanceWithHero;

    public int adddistanceWithHero;

    private int posztolockscene;


    /// <summary>
    /// Random stopping distance drawn when a lock-scene run starts. The run ends once the gap to
    /// the player is at most randdis + 0.2.
    /// </summary>
    private int randdis;

    /// <summary>
    /// Height added to the player's y every frame in fixpos and autoMove, so the plane's y is never
    /// independent of the player on the ground.
    /// </summary>
    public int standhighval;


    public GameObject gun;
    public Animator gunani;
    /// <summary>
    /// Only shootpoint[0] is read. autoattack compares the target's z with it to tell whether the
    /// target is behind, so the array must hold at least one entry.
    /// </summary>
    public GameObject[] shootpoint;


    public GameObject skillpoint;

    /// <summary>
    /// Set true on enable and false when FuturePlaneSkill fires.
    /// </summary>
    [System.NonSerialized]
    public bool isskillalready;

    private Animator myAnimator;

    private Rigidbody thisRigidbody;

    /// <summary>
    /// Last target accepted by ToAttack. fixGunAngle returns early unless it is non-null and has a
    /// non-zero shoot position.
    /// </summary>
    private Biont enemytar;


    private float lastposz;

    /// <summary>
    /// Each shot in ShootEnemy deactivates and reactivates this object so that its enable logic
    /// runs again for every bullet.
    /// </summary>
    public FollowCNormalAttack normalAttack;
    public FollowCSkill followCskill;

    public bool isKeyBoardControl;

    /// <summary>
    /// Passed to BiontHp as the HP fraction at which the bar warns; the Range attribute keeps it
    /// between 0 and 1 in the Inspector.
    /// </summary>
    [Range(0.0f, 1.0f)]
    public float HpWarningNum = 0.2f;
    /// <summary>
    /// Speed used only while backing up in MoveBack during a lock-scene run.
    /// </summary>
    public float backmoveSpeed;

    public float MoveSpeed;


    /// <summary>
    /// Approach speed toward a sky enemy that is found but beyond canAattackdis. Ground enemies are
    /// approached at MoveSpeed instead.
    /// </summary>
    public float ToAttackSpeed;


    /// <summary>
    /// Z distance at which a found enemy is attacked instead of approached. It is also the value
    /// distoboss falls back to.
    /// </summary>
    public float canAattackdis;

    /// <summary>
    /// Search radius in z and the starting "nearest" distance in autoattack, so an enemy exactly at
    /// this distance is not picked by the nearest-distance loops.
    /// </summary>
    public float foundmonsterdis;

    /// <summary>
    /// Z gap to the player that starts a lock-scene run, blocks forward following, and sets
    /// iswaiting.
    /// </summary>
    public float lockscenedis;

    /// <summary>
    /// While true, automove skips the enemy search and only repositions relative to the player.
    /// </summary>
    private bool isneedtolockscene;

    private bool isneedtoleft;

    /// <summary>
    /// Target picked by the latest autoattack, which clears it first on every call.
    /// checkangryvalue, FuturePlaneSkill, fixGunAngle and ShootEnemy all read it, so it can change
    /// between shots of one burst.
    /// </summary>
    [System.NonSerialized]
    public Biont existShootBiont;

    /// <summary>
    /// Bodies tinted by turnRed and restored by resetbodycol through the _TintColor of their last
    /// material. oldcol is read from the second material of followbody[0], so with two materials
    /// per body both use the same slot.
    /// </summary>
    public GameObject[] followbody;

    protected Color oldcol;

    /// <summary>
    /// Its ParticleSystem is stopped on every enable and played on death.
    /// </summary>
    public GameObject PlaneDeadBom;

    public AudioClip deadAudioClip;
    public AudioClip skilltalkaudio;
    public AudioClip greathurtaudio;
    public AudioClip skillaudio;

    /// <summary>
    /// Pooled HP bar spawned in doonenable and returned to the pool in OnDisable.
    /// </summary>
    private GameObject MyHPTF;
    public float bloodbarheigh;

    protected bool isstandby;

    /// <summary>
    /// Time of the last positive checkisFlyOf result; 0 means never. It enforces the 2 second gap
    /// between take-off checks.
    /// </summary>
    private float lastFlyTime;
    public float starttoflytime;

    /// <summary>
    /// Blocks forward following once the gap reaches lockscenedis. It clears only when the gap
    /// shrinks to distanceWithHero, which gives hysteresis between the two distances.
    /// </summary>
    private bool iswaiting;
    /// <summary>
    /// Keeps the MoveBack branch of autoMove running even after the player stops, until
    /// setisneedtolockscene clears it.
    /// </summary>
    private bool ismoveback;


    /// <summary>
    /// Time Move was entered, or -1 in any other state. After speflytime seconds in Move the
    /// SpecialFly animation plays. It differs from lastFlyTime only by case.
    /// </summary>
    private float lastflytime;
    public float speflytime;


    /// <summary>
    /// Time Stand was entered, or -1 otherwise. After spestandtime seconds in Stand the
    /// SpecialStand animation plays.
    /// </summary>
    private float laststandtime;
    public float spestandtime;

    [System.Serializable]
    public class BulletInf
    {
        public int hurtval;
        public float speed;
        public float ang;
        public float cd;
        public GameObject bullet;

        /// <summary>
        /// NonSerialized keeps this out of saved Inspector data, so it starts at 0 for each loaded
        /// instance.
        /// </summary>
        [System.NonSerialized]
        public float lastshoottime;
    }

    /// <summary>
    /// Shots fired in the current burst, counted back to 0 when a burst ends.
    /// </summary>
    private int shootcounts;
    /// <summary>
    /// Shots counted across bursts. When it reaches shootnumtomissile it is reset and DoSkill runs,
    /// so with shootnum 3 and shootnumtomissile 6 the skill follows every second full burst.
    /// </summary>
    private int count2missile;
    public float shootcountstime;
    public int shootnum;
    /// <summary>
    /// Minimum time between burst starts, checked in both DoAttack and ToAttack.
    /// </summary>
    public float pershoottime;
    public float delayshoottime;

    public int shootnumtomissile;
    public float gunspeed;
    /// <summary>
    /// Animator speed captured in doonenable.
    /// </summary>
    private float playspeed;
    public float attackanispeed;

    /// <summary>
    /// 其他战机需要发射的炮弹配置
    /// </summary>
    public BulletInf[] _bulletinf;

    /// <summary>
    /// 0 means no burst has fired yet, which lets the first DoAttack start a burst at once.
    /// </summary>
    private float lastshoottime;



    public GameObject skilleffect;
    /// <summary>
    /// Delay after DoControlSkill before skilleffectend lifts standby and the skill flag.
    /// </summary>
    public float contrlskillcanmovetime;



    /// <summary>
    /// Child body that slides in on entry, is hidden when the death animation ends and is shown
    /// again by relife.
    /// </summary>
    public GameObject jishen;
    [System.NonSerialized]
    public Transform jishenTF;

    /// <summary>
    /// enterspeed is in units per second. enterposZ is the starting local z, and fixbodypos only
    /// advances while local z is below 0. For example, enterposZ -6 with enterspeed 3 gives about a
    /// two second slide.
    /// </summary>
    public float enterspeed;
    public float enterposZ;

    /// <summary>
    /// Once true, fixbodypos returns immediately. doonenable resets it so the entry replays after
    /// each enable or revival.
    /// </summary>
    private bool isenteralready;

    /// <summary>
    /// Index into Data.self._saveFollowC and Data.self.FollowCPropertys. DoControlSkill also
    /// special-cases the value 5.
    /// </summary>
    public int id;

    protected Vector3 bodylocalpos;

    [System.NonSerialized]
    public bool istryfly;

    /// <summary>
    /// Local rotation at Awake. turnbody compares only its y component with the current one to tell
    /// whether the plane is currently flipped.
    /// </summary>
    private Quaternion selfRotation;

    /// <summary>
    /// True while flipped by turnbody; fixattackgunangle then uses ang - 90 instead of ang + 90.
    /// </summary>
    public bool istoLeft;

    /// <summary>
    /// SetReceiveAttack ignores all damage while this is true.
    /// </summary>
    [System.NonSerialized]
    public bool iswudi;
    public Transform tryflyeffect;

    public Transform relifeeffect;

    [System.NonSerialized]
    public int level;

    /// <summary>
    /// doonenable replaces it with canAattackdis when it is at most 8 or at least canAattackdis.
    /// autoattack keeps moving while a boss is less than distoboss - 8 ahead of shootpoint[0]. For
    /// example, canAattackdis 20 and distoboss 15 keep 15, giving a 7 unit spacing.
    /// </summary>
    public float distoboss;

    public Vector3 fixdlgpos;

    public AudioClip[] reviveAC;

    /// <summary>
    /// Only Awake clears it, so the entry dialogue shows at most once per object even across
    /// disable, enable and relife.
    /// </summary>
    private bool isdlged;

    [CNName("无敌护盾")]
    public Transform shieldParent;

    [CNName("无敌护盾位置")]
    public Vector3 shieldPos;
    public SetTurnRed setTurnRed;


    /// <summary>
    /// When set through SetChangeRoleInGameRun, the entry dialogue is suppressed.
    /// </summary>
    private bool beChangeRoleInGameRun;


    /// <summary>
    /// Limits the hurt sound in fly mode to one play until the delayed callback in bodyhurtshow
    /// clears it.
    /// </summary>
    private bool showHurtAudio;

    /// <summary>
    /// Revives the plane. doonenable resets iswudi to false, which undoes the assignment just
    /// below, so the 0.1 second setwudi call restores invincibility and setNowudi ends it 5 seconds
    /// later. reviveAC needs at least one clip, because Random.Range(0, 0) returns 0 and indexing
    /// an empty array throws. In fly mode the body is re-centred and flown in again.
    /// </summary>
    public void relife()
    {
        iswudi = true;
        jishen.SetActive(true);
        if (relifeeffect)
        {
            // Deactivating first makes the activation restart the effect even when it is already
            // active.
            relifeeffect.gameObject.SetActive(false);
            relifeeffect.gameObject.SetActive(true);
        }
        // Clears the Animator flag of the current state, usually Dead, before doonenable puts the
        // plane back into Move.
        stopcurAni();
        doonenable();
        Invoke("setwudi", 0.1f);
        Invoke("setNowudi", 5.0f);
        Data.self.SetPlayEffectAC(reviveAC[UnityEngine.Random.Range(0, reviveAC.Length)]);

        if (Data.self.beFlyModel)
        {
            Tool.SetLocalPositionZ(jishenTF, 0);
            SetFlyModelComeIn();
        }
    }

    private void setwudi()
    {
        iswudi = true;
    }

    private void setNowudi()
    {
        if (relifeeffect)
        {
            relifeeffect.gameObject.SetActive(false);
        }
        iswudi = false;
    }

    /// <summary>
    /// selfRotation is captured here, before turnbody can flip the transform, so it always holds
    /// the unflipped facing.
    /// </summary>
    private void Awake()
    {
        isdlged = false;
        myTF = transform;
        selfRotation = myTF.localRotation;
        thisRigidbody = GetComponent<Rigidbody>();
        myAnimator = GetComponentInChildren<Animator>();
        thisCapsuleCollider = GetComponent<CapsuleCollider>();
        beChangeRoleInGameRun = false;
    }

    /// <summary>
    /// Runs the shared setup and then drops any fly-mode control left from a previous activation.
    /// </summary>
    private void OnEnable()
    {
        doonenable();
        BeControlMove = false;
        BeInFlyModelAni = false;
    }

    public void setPlayerself(Player player)
    {
        playerself = player;
    }


    /// <summary>
    /// Shared setup for OnEnable and relife. HP, level and the HP bar are set up before the
    /// Player.self check. Without a player the method returns there, so the position, state, entry
    /// slide and selfinit are skipped.
    /// </summary>
    private void doonenable()
    {
        showHurtAudio = false;
        // For example, with canAattackdis 20, a distoboss of 5 or 25 becomes 20, while 15 is kept.
        if (distoboss <= 8 || distoboss >= canAattackdis)
        {
            distoboss = canAattackdis;
        }
        iswudi = false;
        istryfly = false;
        isneedtoleft = false;
        istoLeft = false;
        playerself = Player.self;
        self = this;
        angryadd = 10;
        if (gun)
        {
            gunani = gun.GetComponentInChildren<Animator>();
            if (gunani)
            {
                gunani.speed = gunspeed;
            }
        }

        playspeed = myAnimator.speed;
        if (followbody.Length > 0)
        {
            if (followbody[0] != null)
            {
                // followbody[0] must carry a Renderer with at least two materials for oldcol to be
                // captured; otherwise oldcol keeps its previous value.
                if (followbody[0].GetComponent<Renderer>().materials.Length > 1)
                {
                    Material changeMaterial = followbody[0].GetComponent<Renderer>().materials[1];
                    if (changeMaterial)
                    {
                        oldcol = changeMaterial.GetColor("_TintColor");
                    }
                }
            }
        }
        if (setTurnRed)
        {
            setTurnRed.SetInit();
        }

        jishenTF = jishen.transform;
        bodylocalpos = jishenTF.localPosition;

        // A saved HP of 0 or less revives with 10 percent of MaxHp, truncated. For example, MaxHp
        // 505 gives 50, and MaxHp 7 gives 0.
        if ((int)Data.self._saveFollowC[id].Hp <= 0)
        {
            curHp = (int)(0.1f * (int)(Data.self._saveFollowC[id].MaxHp));
        }
        else
        {
            curHp = ((int)Data.self._saveFollowC[id].Hp);
        }

        level = ((int)Data.self._saveFollowC[id].level);
        maxHp = ((int)Data.self._saveFollowC[id].MaxHp);
        PlaneDeadBom.GetComponent<ParticleSystem>().Stop();
        // The bar is spawned from the UI pool at bodyCenterV3, and HpSprite index 2 is chosen as
        // its fill sprite.
        MyHPTF = Data.self.uiPool.SetSpawn(Data.self.BiontHpObj, bodyCenterV3, Quaternion.identity);
        MyHPTF.GetComponent<BiontHp>().setFatherTF(this, bloodbarheigh, curHp, HpWarningNum);
        MyHPTF.GetComponent<BiontHp>().HpIma.sprite = MyHPTF.GetComponent<BiontHp>().HpSprite[2];
        MyHPTF.gameObject.SetActive(true);
        isenteralready = false;
        planeTpye = planeTypeEnum.weilai;
        
        if (!Player.self)
        {
            return;
        }
        
        Vector3 r = Player.self.myTF.position;

        // Spawns the plane distanceWithHero units ahead of the player in z; fixpos then snaps x
        // and y.
        Tool.SetPositionZ(myTF, r.z + distanceWithHero);

        skillattackspeed = attackspeed;

        iscanshoot = true;
        isskillalready = true;

        fixpos();
        existShootBiont = null;
        isstandby = true;

        // Assigned directly rather than through SetState, so the Dead and Special guards left from
        // a previous life cannot block the reset.
        curStateType = StateEnum.Move;
        myAnimator.SetBool("ismoving", true);
        // Pushes the body back to its entry offset so fixbodypos replays the slide-in.
        Tool.SetLocalPositionZ(jishenTF, enterposZ);
        isDead = false;
        // Restores the body tint in case a turnRed reset was still pending when the plane was
        // disabled.
        resetbodycol();
        selfinit();
        if (flyInCamera)
        {
            flyInCamera.SetActive(false);
        }
        // Resets the fly-mode acceleration back to the base speed.
        curFlyMoveSpeed = flyMoveSpeed;
        addAspeedTime = 0;
        if (flyShoot)
        {
            flyShoot.SetActive(false);
        }
    }

    /// <summary>
    /// 在初始化之后继续初始化显示血条
    /// </summary>
    public void SetHpInit()
    {
        // Sends the current curHp to the bar again, so HP values changed after doonenable, for
        // example by selfinit, are shown.
        MyHPTF.GetComponent<BiontHp>().setFatherTF(this, bloodbarheigh, curHp, HpWarningNum);
    }

    /// <summary>
    /// 不同飞机初始化时调用的虚函数，重写函数之后可实现定制初始化属性
    /// </summary>
    protected virtual void selfinit()
    {

    }

    /// <summary>
    /// Returns the HP bar to the pool and destroys the transition cloud, so re-enabling creates
    /// fresh ones.
    /// </summary>
    private void OnDisable()
    {
        if (MyHPTF)
        {
            Pool.SetRecycleOrDestroy(MyHPTF);
        }
        MyHPTF = null;
        if (flyChangeAniCloud)
        {
            DestroyObject(flyChangeAniCloud.gameObject);
            flyChangeAniCloud = null;
        }
    }

    public void setisstandby(bool bisstandby)
    {
        isstandby = bisstandby;
    }

    /// <summary>
    /// Scheduled 2.5 seconds after a trial-flight entry, in ground mode only.
    /// </summary>
    private void showtryfly()
    {
        if (GamePanel.self)
        {
            GamePanel.self.setStartTaskAni();

        }
        SetState(StateEnum.SpecialStand);

    }

    /// <summary>
    /// Scheduled 1 second (fly mode) or 3.5 seconds (ground mode) after a trial-flight entry. It
    /// releases standby and the skill flag and, in fly mode, hands steering to the player.
    /// </summary>
    private void showtryflyidle()
    {
        isstandby = false;
        UiMgr.self.IsPlayerInSkill = false;
        if (tryflyeffect)
        {
            tryflyeffect.gameObject.SetActive(false);
        }
        if (Data.self.beFlyModel)
        {
            SetFlyControl(true);
        }
    }

    /// <summary>
    /// Marks the entry dialogue as already shown so a mid-run role change does not trigger it.
    /// </summary>
    public void SetChangeRoleInGameRun()
    {
        beChangeRoleInGameRun = true;
        isdlged = true;
    }

    /// <summary>
    /// Runs every frame before the standby check and does the entry slide. It returns at once after
    /// entry has finished.
    /// </summary>
    private void fixbodypos()
    {
        if (isenteralready)
        {
            return;
        }

        // A trial flight skips the slide: the body snaps to 0 and the timed showtryfly and
        // showtryflyidle calls take over.
        if (istryfly)
        {
          

            if (tryflyeffect)
            {
                tryflyeffect.gameObject.SetActive(false);
                tryflyeffect.gameObject.SetActive(true);
            }
            isenteralready = true;
            Tool.SetLocalPositionZ(jishenTF, 0);
            UiMgr.self.IsPlayerInSkill = true;
            if (!Data.self.beFlyModel)
            {
                Invoke("showtryfly", 2.5f);
            }

            Invoke("showtryflyidle", Data.self.beFlyModel ? 1.0f : 3.5f);
        }

        else if (!Data.self.beFlyModel)
        {
            float tmp_z = jishenTF.localPosition.z;
            if (tmp_z < 0)
            {
                // Moves enterspeed units per second until local z reaches 0. The first frame at or
                // past 0 snaps it there and ends the entry.
                Tool.SetLocalPositionZ(jishenTF, jishenTF.localPosition.z + enterspeed * Tool.deltaTime);
            }
            else
            {
                isenteralready = true;
                isstandby = false;
                Tool.SetLocalPositionZ(jishenTF, 0);
                if (istryfly)
                {
                    SetState(StateEnum.SpecialFly);
                }
                else
                {
                    SetState(StateEnum.Stand);

                    // The dialogue appears at the plane's position plus fixdlgpos, once per
                    // object, unless a role change was flagged.
                    if (!isdlged&&!beChangeRoleInGameRun)
                    {
                        isdlged = true;
                        ChapterMgr.self.ShowDialogue(RoleType.T_Plane,myTF.position+ fixdlgpos);
                    }
                }

            }
        }
        
    }

    /// <summary>
    /// Snaps x and y to the player and moves one frame's step toward player z + distanceWithHero,
    /// unless already within 0.1 of it. It runs only from doonenable, so it makes a single step.
    /// Translate moves in local space, so the direction in world z depends on the current facing.
    /// </summary>
    private void fixpos()
    {
        if (!Player.self)
        {
            return;
        }
        Vector3 r = Player.self.transform.position;
        float pz = r.z + distanceWithHero;

        transform.position = new Vector3(r.x, r.y + standhighval, transform.position.z);

        Vector3 curposV3 = transform.position;
        if (curposV3.z <= pz + 0.1 && curposV3.z >= pz - 0.1)
        {
            return;
        }
        if (curposV3.z > pz)
        {

            myTF.Translate(Vector3.back * MoveSpeed * Tool.deltaTime);


        }
        else
        {

            myTF.Translate(Vector3.forward * MoveSpeed * Tool.deltaTime);

        }

    }

    /// <summary>
    /// In ground mode this runs following or attacking and the rage check. Animator polling runs in
    /// both modes. Fly steering returns at once outside fly mode.
    /// </summary>
    private void Update()
    {
        fixbodypos();

        if (isstandby)
        {
            return;
        }

        if (!Data.self.beFlyModel)
        {
            automove();
        }
        if (!Data.self.beFlyModel)
        {
            checkangryvalue();
        }
        SetCheckAnimState();
        SetCheckKeyboard();


        UpdateFlyTouchMove();
        // Once the game is won in fly mode, the fly-shoot object is hidden every frame.
        if (Data.self.beFlyModel && Data.self.isGameWin)
        {
            if (flyShoot)
            {
                flyShoot.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Priority order: a lock-scene run overrides enemy search, and otherwise following the player
    /// runs only when autoattack engaged nothing this frame.
    /// </summary>
    private void automove()
    {

        setisneedtolockscene();

        if (isneedtolockscene)
        {
            autoMove();
        }
        else if (!autoattack())
        {
            autoMove();
        }
    }

    /// <summary>
    /// Starts a lock-scene run when the z gap to the player is at least lockscenedis and the player
    /// is moving. It ends the run once the gap is at most randdis + 0.2. For example, with
    /// distanceWithHero 3 and adddistanceWithHero 2, randdis is drawn from 0 to 4, because the
    /// integer Random.Range excludes its maximum, and randdis 2 ends the run at a gap of 2.2.
    /// </summary>
    private void setisneedtolockscene()
    {
        if (!Player.self)
        {
            return;
        }
        if (Mathf.Abs(myTF.position.z - Player.self.myTF.position.z) >= lockscenedis)
        {
            if (playerself.isMove)
            {
                isneedtolockscene = true;

                randdis = UnityEngine.Random.Range(0, adddistanceWithHero + distanceWithHero);
                posztolockscene = (int)Player.self.myTF.position.z + randdis;
                if (Player.self.myTF.position.z > myTF.position.z)
                {
                    posztolockscene = (int)Player.self.myTF.position.z - randdis;
                }
            }
        }

        // This check runs every frame even when no run started. With randdis 0 it clears the wait
        // and back flags whenever the gap is within 0.2.
        if (Mathf.Abs(myTF.position.z - Player.self.myTF.position.z) <= (randdis + 0.2f))
        {
            isneedtolockscene = false;
            ismoveback = false;
            iswaiting = false;
            posztolockscene = 0;
            randdis = 0;
        }

    }

    /// <summary>
    /// Acts only in Stand, Attack, Move, MoveBack, SpecialStand or SpecialFly, so hurt, dead,
    /// take-off and fly-shoot states are never moved here. It pins x and y to the player every
    /// frame.
    /// </summary>
    private void autoMove()
    {
        if (!playerself)
        {
            return;
        }

        if (curStateType == StateEnum.Stand
            || curStateType == StateEnum.Attack
            || curStateType == StateEnum.Move
            || curStateType == StateEnum.MoveBack
            || curStateType == StateEnum.SpecialStand || curStateType == StateEnum.SpecialFly)
        {
            if (curStateType == StateEnum.Attack)
            {
                if (gunani)
                {
                    gunani.SetBool("isplay", false);
                }
            }



            if (!Player.self)
            {
                return;
            }


            Vector3 r = Player.self.myTF.position;

            float pz = r.z + distanceWithHero;

            myTF.position = new Vector3(r.x, r.y + standhighval, myTF.position.z);


            Vector3 curpos = myTF.position;

            float movespeed = MoveSpeed;
            if (isneedtolockscene)
            {
                // Backs up only when the player is behind and not moving right, or ahead and
                // moving right, or when a back run is already flagged. Any other situation during
                // a lock run falls to the Stand branch.
                if ((playerself.isMove && playerself.myTF.position.z < myTF.position.z && !playerself.isMoveRight)
                    || (playerself.isMove && playerself.myTF.position.z > myTF.position.z && playerself.isMoveRight) || ismoveback)
                {
                    if (Mathf.Abs(playerself.myTF.position.z - myTF.position.z) >= lockscenedis || ismoveback)
                    {
                        turnbody(null);
                        ismoveback = true;
                        isstandby = false;

                        if (curStateType != StateEnum.MoveBack)
                        {
                            SetState(StateEnum.MoveBack);
                        }
                        movespeed = backmoveSpeed;

                        // In attack mode with no enemy creation type, turnbody(null) has just
                        // turned the plane toward the player, so local forward already heads back
                        // to the player. Otherwise the direction comes from comparing world z
                        // values.
                        if (Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.None)
                        {
                            myTF.Translate(Vector3.forward * movespeed * Tool.deltaTime);
                        }
                        else
                        {
                            if (myTF.position.z > Player.self.myTF.position.z)
                            {

                                myTF.Translate(Vector3.back * movespeed * Tool.deltaTime);


                            }
                            else
                            {

                                myTF.Translate(Vector3.forward * movespeed * Tool.deltaTime);

                            }

                        }
                    }
                }
                else
                {
                    // The run ends as soon as the player is no longer moving away, but only when
                    // the state was not already Stand.
                    if (curStateType != StateEnum.Stand)
                    {
                        SetState(StateEnum.Stand);
                        isneedtolockscene = false;
                    }
                }
            }
            else
            {
                if (playerself.isMove && !playerself.IsDisControl)
                {
                    if (playerself.isMoveRight)
                    {

                        if (istoLeft)
                        {
                            turnbody(null);
                        }

                        var tmpfly = checkisFlyOf();

                        if (tmpfly)
                        {
                            if (playerself.isMove)
                            {
                                isstandby = true;
                                Invoke("ToDoFly", starttoflytime);
                            }
                        }

                        else if (Mathf.Abs(playerself.myTF.position.z - myTF.position.z) <= lockscenedis && !iswaiting)
                        {
                            if (curStateType != StateEnum.Move)
                            {
                                SetState(StateEnum.Move);
                            }
                            myTF.Translate(Vector3.forward * movespeed * Tool.deltaTime);
                        }
                        else
                        {
                            iswaiting = true;
                            if (curStateType != StateEnum.Stand)
                            {
                                SetState(StateEnum.Stand);
                            }
                        }

                    }
                    else
                    {
                        if (curStateType != StateEnum.Stand)
                        {
                            SetState(StateEnum.Stand);
                        }
                    }

                }
                else
                {
                    if (curStateType != StateEnum.Stand)
                    {
                        SetState(StateEnum.Stand);
                    }
                }

                // Hysteresis: a wait starts at a gap of lockscenedis and ends at a gap of
                // distanceWithHero. For example, with 10 and 3 the plane stands from a gap of 10
                // until the player has closed back to 3.
                if (Mathf.Abs(playerself.myTF.position.z - myTF.position.z) >= lockscenedis)
                {
                    iswaiting = true;
                }

                if (Mathf.Abs(playerself.myTF.position.z - myTF.position.z) <= distanceWithHero)
                {
                    iswaiting = false;
                }
            }

        }
    }

    /// <summary>
    /// Runs by Invoke after starttoflytime. It unfreezes the plane, and the Animator poll returns
    /// it to Stand when the Tofly clip ends.
    /// </summary>
    private void ToDoFly()
    {
        if (curStateType != StateEnum.ToFly)
        {
            SetState(StateEnum.ToFly);
        }

        isstandby = false;
    }

    /// <summary>
    /// True only in Stand with standby off, with a z gap within distanceWithHero ± 1, and when at
    /// least 2 seconds have passed since the last true result. For example, with distanceWithHero 3
    /// the band is 2 to 4.
    /// </summary>
    private bool checkisFlyOf()
    {

        if (!Player.self)
        {
            return false;
        }
        bool bt = false;

        if (curStateType != StateEnum.Stand || isstandby)
        {
            return bt;
        }

        float wt = 2;

        float nt = Time.time;
        float distance;
        distance = Mathf.Abs(playerself.myTF.position.z - myTF.position.z);


        if (distance <= distanceWithHero + 1 && distance >= distanceWithHero - 1)
        {
            if (lastFlyTime == 0 || (nt - lastFlyTime) > wt)
            {
                lastFlyTime = nt;

                bt = true;
            }
        }
        return bt;
    }

    /// <summary>
    /// Returns true when a target was engaged this frame, whether it was attacked, approached or
    /// set up for a back run. Sky enemies are searched first and win outright. Only enemies whose
    /// GetBeInCamera() is false are considered, and the nearest by absolute z difference below
    /// foundmonsterdis is taken.
    /// </summary>
    private bool autoattack()
    {
        bool bt = false;
        List<Biont> clist = Data.self.curSkyEnemyBionts;
        float mind = 0;
        existShootBiont = null;
        mind = foundmonsterdis;

        float cdis = 0;
        float ccdis = 0;
        for (int i = 0; i < clist.Count; i++)
        {
            if (clist[i])
            {
                if (!clist[i].GetBeInCamera())
                {
                    cdis = clist[i].myTF.position.z - myTF.position.z;
                    ccdis = Mathf.Abs(cdis);
                    if (ccdis < mind)
                    {
                        mind = ccdis;
                        existShootBiont = clist[i];
                    }
                }

            }
        }

        // Within canAattackdis the plane attacks. Otherwise it flies toward the target at
        // ToAttackSpeed with the gun animation off.
        if (existShootBiont && !existShootBiont.GetBeInCamera() && mind <= foundmonsterdis)
        {
            turnbody(existShootBiont);
            bt = true;
            if (mind <= canAattackdis)
            {
                ToAttack(existShootBiont);
            }
            else
            {
                SetState(StateEnum.Move);

                if (gunani)
                {
                    gunani.SetBool("isplay", false);
                }

                // In attack mode with no creation type, the plane has already been turned toward
                // the target, so it moves forward. Otherwise it steps backward when the target's z
                // is lower.
                int dir = 1;
                if (!Data.self.isAttackMode || ChapterMgr.self.CurEnemyCreatType != EnemyCreatType.None)
                {
                    if (existShootBiont.myTF.position.z < myTF.position.z)
                    {
                        dir = -1;
                    }
                }
                myTF.Translate(Vector3.forward * dir * ToAttackSpeed * Tool.deltaTime);


            }
            return bt;
        }


        // The ground search reuses mind from the sky search. If no sky target was found, mind is
        // still foundmonsterdis.
        List<Biont> glist = Data.self.curGroundEnemyBionts;
        Biont fbiont = null;
        float gdis = 0;
        float ccgdis = 0;

        float firstTankDistance = 0;

        existShootBiont = null;

        for (int i = 0; i < glist.Count; i++)
        {
            if (glist[i])
            {
                if (!glist[i].GetBeInCamera())
                {
                    gdis = glist[i].myTF.position.z - myTF.position.z;
                    ccgdis = Mathf.Abs(gdis);
                    if (ccgdis < mind && !glist[i].GetBeInCamera())
                    {
                        mind = ccgdis;
                        existShootBiont = glist[i];
                    }
                    // Tracks the farthest ground enemy behind the plane, which has negative z
                    // difference, as a fallback target when none is in range.
                    if (gdis < 0)
                    {
                        if (ccgdis > firstTankDistance)
                        {
                            firstTankDistance = ccgdis;
                            fbiont = glist[i];
                        }
                    }

                }

            }
        }

        bool ismoveback = false;

        // When the fallback is used, mind is still foundmonsterdis, which passes the <= test
        // below, so the plane goes after that enemy whatever its real distance.
        if (!existShootBiont)
        {
            existShootBiont = fbiont;
        }

        if (existShootBiont == null)
        {
            return bt;
        }

        Vector3 tarv3 = existShootBiont.GetShootTarPos();

        // A zero shoot position is treated as "no aim point", and nothing is engaged.
        if (tarv3 == Vector3.zero)
        {
            return bt;
        }

        // This local ismoveback shadows the field. It is true when the target's aim point is at or
        // behind shootpoint[0] in z.
        if (existShootBiont && !existShootBiont.GetBeInCamera() && shootpoint[0])
        {
            ismoveback = tarv3.z <= shootpoint[0].transform.position.z ? true : false;
        }

        if (existShootBiont && !existShootBiont.BeInvincible && !existShootBiont.GetBeInCamera() && mind <= foundmonsterdis)
        {
            turnbody(existShootBiont);
            bt = true;
            if (mind <= canAattackdis)
            {
                if (!Data.self.isAttackMode || ChapterMgr.self.CurEnemyCreatType != EnemyCreatType.None)
                {
                    // Outside attack mode, a target behind the muzzle is not fired at. The field
                    // ismoveback and a lock run are set instead, so the next frames back up
                    // through autoMove.
                    if (ismoveback)
                    {
                        this.ismoveback = true;
                        isneedtolockscene = true;
                        return bt;
                    }
                }
                if (existShootBiont.isBoss)
                {
                    // Keeps adjusting position while the boss lies less than distoboss - 8 ahead
                    // of the muzzle, still calling ToAttack on the same frame.
                    if (tarv3.z - shootpoint[0].transform.position.z < (distoboss - 8))
                    {
                        int dirr = 1;
                        if (!Data.self.isAttackMode || ChapterMgr.self.CurEnemyCreatType != EnemyCreatType.None)
                        {
                            if (gdis > 0)
                            {
                                dirr = -1;
                            }
                        }
                        myTF.Translate(Vector3.forward * dirr * MoveSpeed * Tool.deltaTime);
                    }
                }

                ToAttack(existShootBiont);
            }
            else
            {
                SetState(StateEnum.Move);

                if (gunani)
                {
                    gunani.SetBool("isplay", false);
                }

                // Outside attack mode the step direction follows the sign of gdis, and a negative
                // value moves backward.
                int dirr = 1;
                if (!Data.self.isAttackMode || ChapterMgr.self.CurEnemyCreatType != EnemyCreatType.None)
                {
                    if (gdis < 0)
                    {
                        dirr = -1;
                    }
                }
                myTF.Translate(Vector3.forward * dirr * MoveSpeed * Tool.deltaTime);

            }

        }


        return bt;
    }

    /// <summary>
    /// Flips the plane by rotating 180 degrees around y and mirroring x scale. A flip counts as
    /// present when the rotation's y component differs from selfRotation. Facing follows the
    /// target, or the player when esb is null, only in attack mode with no creation type. Otherwise
    /// the original facing is always restored.
    /// </summary>
    private void turnbody(Biont esb)
    {
        if (Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.None)
        {
            if (esb)
            {
                if (esb.transform.position.z - myTF.position.z < 0)
                {
                    if (myTF.localRotation.y == selfRotation.y)
                    {
                        myTF.localScale = new Vector3(-1, 1, 1);
                        myTF.Rotate(Vector3.up * 180);
                        istoLeft = true;
                    }
                }
                else
                {
                    if (myTF.localRotation.y != selfRotation.y)
                    {
                        myTF.localRotation = selfRotation;
                        myTF.localScale = new Vector3(1, 1, 1);
                        istoLeft = false;
                    }
                }
            }
            else
            {
                if (playerself)
                {
                    if (playerself.myTF.position.z - myTF.position.z >= 0)
                    {
                        if (myTF.localRotation.y != selfRotation.y)
                        {
                            myTF.localRotation = selfRotation;
                            myTF.localScale = new Vector3(1, 1, 1);
                            istoLeft = false;
                        }
                    }
                    else
                    {
                        if (myTF.localRotation.y == selfRotation.y)
                        {
                            myTF.Rotate(Vector3.up * 180);

                            myTF.localScale = new Vector3(-1, 1, 1);
                            istoLeft = true;
                        }
                    }

                }

            }
        }
        else
        {
            if (playerself)
            {
                if (myTF.localRotation.y != selfRotation.y)
                {
                    myTF.localRotation = selfRotation;
                    myTF.localScale = new Vector3(1, 1, 1);
                    istoLeft = false;
                }
            }
        }


    }

    /// <summary>
    /// Within pershoottime of the last burst the same target is ignored, but a different target is
    /// still accepted. Null or invincible targets never change state.
    /// </summary>
    private void ToAttack(Biont tar)
    {
        float nowtime = Time.time;
        if (lastshoottime != 0 && (nowtime - lastshoottime) < pershoottime)
        {
            if (enemytar == tar)
            {
                return;
            }

        }
        if (!tar)
        {
            return;
        }
        if (tar.BeInvincible)
        {
            return;
        }
        enemytar = tar;
        SetState(StateEnum.Attack);
    }

    /// <summary>
    /// The parameter hides the field of the same name, so the amount added comes only from the
    /// caller.
    /// </summary>
    public void addAngryValue(int angryadd)
    {
        angryvalue += angryadd;
    }

    /// <summary>
    /// Clamps the value to angryvaluefull, then empties it whenever it is full and a target exists.
    /// For example, with a full value of 100, a value of 130 becomes 100 and then 0 if a target was
    /// found.
    /// </summary>
    private void checkangryvalue()
    {
        if (angryvalue >= angryvaluefull)
        {
            angryvalue = angryvaluefull;
        }

        if (angryvalue == angryvaluefull && existShootBiont)
        {
            angryvalue = 0;
        }
    }

    /// <summary>
    /// Scheduled 5 seconds after a penqi skill to return the skill speed to the baseline.
    /// </summary>
    private void resetSkillSpeed()
    {
        skillattackspeed = attackspeed;
    }

    /// <summary>
    /// 释放技能效果后如果要产生新的效果时重写此方法
    /// </summary>
    protected virtual void skilleffectbegin()
    {
        // Runs after the skill effect has been spawned in DoControlSkill.
        UiMgr.self.IsPlayerInSkill = true;
    }

    /// <summary>
    /// 技能效果结束时如果要产生新的效果时重写此方法
    /// </summary>
    protected virtual void skilleffectend()
    {
        // Scheduled by DoControlSkill after contrlskillcanmovetime to release the freeze and the
        // skill flag.
        isstandby = false;
        UiMgr.self.IsPlayerInSkill = false;
    }

    /// <summary>
    /// 播放语音及技能音效
    /// </summary>
    protected void playtalkAudio()
    {
        Data.self.SetPlaySpeakAC(skilltalkaudio);
        Data.self.SetPlayEffectAC(skillaudio);
    }

    /// <summary>
    /// 发动特殊技能
    /// </summary>
    public virtual void DoControlSkill()
    {
        // Stops movement by entering Stand and freezing Update through isstandby until
        // skilleffectend runs. The effect is spawned at the player's position, and for id 5 its z
        // is replaced with the midpoint of camera corners 0 and 3.
        playtalkAudio();


        SetState(StateEnum.Stand);
        isstandby = true;
        Invoke("skilleffectend", contrlskillcanmovetime);
        Vector3[] VS = CameraMgr.self.getCornersPos();

        Vector3 skillposV3;
        skillposV3.z = (VS[1].z - VS[0].z) / 2 + VS[0].z;
        skillposV3.y = (VS[0].y - VS[3].y) / 2 + VS[3].y;
        skillposV3.x = VS[0].x;


        if (!Player.self)
        {
            return;
        }
        Vector3 soldierposV3 = Player.self.myTF.position;
        Quaternion q = Quaternion.identity;
        if (!Player.self.isLookRight)
        {
            q.y = 180;
        }

        if (id == 5)
        {
            soldierposV3.z = (VS[0].z + VS[3].z) / 2;
        }

        GameObject Gt = Data.self.objectPool.SetSpawn(skilleffect, soldierposV3, q);

        skilleffectbegin();
    }

    /// <summary>
    /// 获取攻击伤害值（基础攻击力+攻击等级加成）
    /// </summary>
    /// <returns></returns>
    public int GetDamage()
    {
        //基础伤害
        int baseDamage = (int)Data.self.FollowCPropertys[id].BaseDamage;
        //攻击等级
        int damageLevel = (int)Data.self._saveFollowC[id].level;
        //加成
        int leveladdDamage = (int)Data.self.FollowCPropertys[id].DamageAddWithLevel;
        // Base damage plus level times the per-level bonus. For example, base 20, level 3 and
        // bonus 5 give 35.
        return baseDamage + damageLevel * leveladdDamage;
    }

    /// <summary>
    /// 获取碰撞伤害值（基础碰撞力+碰撞等级加成）
    /// </summary>
    /// <returns></returns>
    public int GetColliderDamage()
    {
        //基础碰撞
        int baseDamage = (int)Data.self.FollowCPropertys[id].ColliderDamage;
        //攻击等级
        int ColliderLevel = (int)Data.self._saveFollowC[id].level;
        //加成
        int leveladdDamage = (int)Data.self.FollowCPropertys[id].ColliderDamageAddWithLevel;
        // Same formula with the collision values. For example, base 10, level 2 and bonus 4 give
        // 18.
        return baseDamage + ColliderLevel * leveladdDamage;
    }

    /// <summary>
    /// Runs after count2missile reaches shootnumtomissile. For penqi each call doubles the current
    /// skill speed, so two calls within 5 seconds turn 10 into 40. The first scheduled reset then
    /// sets it back to attackspeed.
    /// </summary>
    private void DoSkill()
    {
        switch (planeTpye)
        {
            case planeTypeEnum.pingtou:
                break;
            case planeTypeEnum.zhishengji:
                break;
            case planeTypeEnum.penqi:
                skillattackspeed *= 2;
                Invoke("resetSkillSpeed", 5.0f);
                break;
            case planeTypeEnum.feidie:
                break;
            case planeTypeEnum.weilai:
                FuturePlaneSkill();
                break;
        }
    }

    private void FuturePlaneSkill()
    {
        // Reactivating followCskill restarts it only while the current target is alive.
        // isskillalready then stays false until the next enable.
        if (existShootBiont && !existShootBiont.isDead)
        {
            followCskill.gameObject.SetActive(false);
            followCskill.gameObject.SetActive(true);
            isskillalready = false;
        }
    }

    /// <summary>
    /// Special, SpecialHurt, SpecialStand, SpecialFly and Dead accept only states with a higher
    /// enum value. FlyShoot_Fly, In, Ready and Try refuse every SetState call, so the fly sequence
    /// has to advance through EtoSetState or SetAnimParam.
    /// </summary>
    private bool checkStateiscanchange(StateEnum stateEnum)
    {
        AnimatorStateInfo info = myAnimator.GetCurrentAnimatorStateInfo(0);

        bool bt = true;
        if (curStateType == StateEnum.Special || curStateType == StateEnum.SpecialHurt || curStateType == StateEnum.SpecialStand || curStateType == StateEnum.SpecialFly || curStateType == StateEnum.Dead)
        {
            if (stateEnum <= curStateType)
            {
                bt = false;
            }
        }
        if (curStateType == StateEnum.FlyShoot_Fly || curStateType == StateEnum.FlyShoot_In || curStateType == StateEnum.FlyShoot_Ready || curStateType == StateEnum.FlyShoot_Try)
        {
            bt = false;
        }
        return bt;
    }

    /// <summary>
    /// 如果此角色死亡，就不可继续攻击,平时调用的动画切换接口
    /// </summary>
    /// <param name="stateEnum"></param>
    public void EtoSetState(StateEnum stateEnum)
    {
        switch (curStateType)
        {
            case StateEnum.Dead:
                return;
        }
        SetAnimParam(stateEnum);
    }

    /// <summary>
    /// 如果此角色死亡，就不可继续攻击,平时调用的动画切换接口
    /// </summary>
    /// <param name="stateEnum"></param>
    public void SetState(StateEnum stateEnum)
    {

        if (!checkStateiscanchange(stateEnum))
        {
            return;
        }

        switch (curStateType)
        {
            case StateEnum.Dead:
                return;
        }
        SetAnimParam(stateEnum);
    }

    /// <summary>
    /// 切换动作状态時要先重置之前的动作，然后再切换
    /// </summary>
    private void stopcurAni()
    {
        switch (curStateType)
        {
            case StateEnum.Attack:
                myAnimator.SetBool("isattacking", false);
                break;
            case StateEnum.Move:
                myAnimator.SetBool("ismoving", false);
                break;
            case StateEnum.MoveBack:
                myAnimator.SetBool("isbacking", false);
                break;
            case StateEnum.Stand:
                myAnimator.SetBool("isstand", false);
                break;
            case StateEnum.Hurt:
                myAnimator.SetBool("ishurting", false);
                break;
            case StateEnum.ToFly:
                myAnimator.SetBool("istofly", false);
                break;
            case StateEnum.SpecialFly:
                myAnimator.SetBool("isspecialfly", false);
                break;
            case StateEnum.SpecialStand:
                myAnimator.SetBool("isspecialstand", false);
                break;
            case StateEnum.SpecialHurt:
                myAnimator.SetBool("isspecialhurt", false);
                break;
            case StateEnum.Dead:
                myAnimator.SetBool("isdead", false);
                break;
            case StateEnum.FlyShoot_Fly:
            case StateEnum.FlyShoot_In:
            case StateEnum.FlyShoot_Ready:
            case StateEnum.FlyShoot_Idle:
            case StateEnum.FlyShoot_Attack:
            case StateEnum.FlyShoot_Hurt:
            case StateEnum.FlyShoot_Try:
                myAnimator.SetInteger("State", 0);
                break;
        }
    }

    /// <summary>
    /// 每个飞机都可以有很多个状态，这里写的是飞机状态切换入口
    /// </summary>
    /// <param name="stateEnum"></param>
    private void SetAnimParam(StateEnum stateEnum)
    {
        switch (stateEnum)
        {
            case StateEnum.Attack:
                if (curStateType == StateEnum.Hurt || curStateType == StateEnum.SpecialHurt)
                {
                    return;
                }
                stopcurAni();
                myAnimator.SetBool("isattacking", true);
                break;
            case StateEnum.Move:
                stopcurAni();
                myAnimator.SetBool("ismoving", true);
                break;
            case StateEnum.MoveBack:
                stopcurAni();
                myAnimator.SetBool("isbacking", true);
                break;
            case StateEnum.Hurt:
                stopcurAni();
                myAnimator.SetBool("ishurting", true);
                break;
            case StateEnum.Stand:
                // Entering Stand also returns the gun to its neutral angle.
                fixgunanglebystand();
                stopcurAni();
                myAnimator.SetBool("isstand", true);
                break;
            case StateEnum.Dead:
                stopcurAni();
                myAnimator.SetBool("isdead", true);
                break;
            case StateEnum.ToFly:
                stopcurAni();
                myAnimator.SetBool("istofly", true);
                break;
            case StateEnum.SpecialFly:
                stopcurAni();
                myAnimator.SetBool("isspecialfly", true);
                break;
            case StateEnum.SpecialStand:
                stopcurAni();
                myAnimator.SetBool("isspecialstand", true);
                break;
            case StateEnum.SpecialHurt:
                stopcurAni();
                myAnimator.SetBool("isspecialhurt", true);
                break;
            case StateEnum.FlyShoot_Fly:
                stopcurAni();
                myAnimator.SetInteger("State", 1);
                break;
            case StateEnum.FlyShoot_In:
                stopcurAni();
                myAnimator.SetInteger("State", 2);
                break;
            case StateEnum.FlyShoot_Ready:
                stopcurAni();
                myAnimator.SetInteger("State", 3);
                break;
            case StateEnum.FlyShoot_Idle:
                stopcurAni();
                myAnimator.SetInteger("State", 5);
                break;
            case StateEnum.FlyShoot_Attack:
                stopcurAni();
                myAnimator.SetInteger("State", 4);
                break;
            case StateEnum.FlyShoot_Hurt:
                stopcurAni();
                myAnimator.SetInteger("State", 6);
                break;
            case StateEnum.FlyShoot_Try:
                stopcurAni();
                myAnimator.SetInteger("State", 7);
                break;
        }
        curStateType = stateEnum;
        setstatetime();
    }

    /// <summary>
    /// Sets the gun to the 90 degree rest angle. Subclasses can override it for guns with a
    /// different rest pose.
    /// </summary>
    protected virtual void fixgunanglebystand()
    {
        if (gun)
        {
            gun.transform.localEulerAngles = new Vector3(0, 0, 90);
        }
    }

    /// <summary>
    /// Records when Move or Stand began, or stores -1, so SetCheckAnimState can time the idle
    /// variants.
    /// </summary>
    private void setstatetime()
    {
        if (curStateType == StateEnum.Move)
        {
            lastflytime = Time.time;
        }
        else
        {
            lastflytime = -1;
        }


        if (curStateType == StateEnum.Stand)
        {
            laststandtime = Time.time;
        }
        else
        {
            laststandtime = -1;
        }
    }

    /// <summary>
    /// 设置炮口角度
    /// </summary>
    private void fixGunAngle()
    {
        if (enemytar == null)
        {
            return;
        }

        Vector3 tarv3 = enemytar.GetShootTarPos();

        if (tarv3 == Vector3.zero)
        {
            return;
        }

        Vector3 steelforward = myTF.forward;
        Biont closeBiont = self.existShootBiont;
        if (!closeBiont)
        {
            return;
        }
        Vector3 tmpc = closeBiont.GetShootTarPos();
        if (tmpc == Vector3.zero)
        {
            return;
        }

        if (closeBiont && !closeBiont.isDead)
        {
            Vector3 lockEnemy2Plane = tmpc - self.myTF.position;
            ang = Vector3.Angle(lockEnemy2Plane, steelforward);
            if (tmpc.y - self.myTF.position.y > 0)
            {
                ang = -ang;

            }
        }


        if (gun)
        {
            gun.transform.localEulerAngles = new Vector3(0, 0, ang + 90);
        }
    }

    /// <summary>
    /// Mirrors the gun when flipped, adding 90 or subtracting 90 depending on istoLeft.
    /// </summary>
    protected virtual void fixattackgunangle()
    {
        if (gun)
        {
            if (!istoLeft)
            {
                gun.transform.localEulerAngles = new Vector3(0, 0, ang + 90);
            }
            else
            {
                gun.transform.localEulerAngles = new Vector3(0, 0, ang - 90);
            }


        }
    }

    /// <summary>
    /// Fires a burst if the current target is alive: it waits delayshoottime, enters Attack, then
    /// fires up to shootnum shots spaced by shootcountstime. It stops early if existShootBiont
    /// becomes null. For example, a delay of 0.1, three shots and a spacing of 0.2 take about 0.7
    /// seconds before the state returns to Move.
    /// </summary>
    private IEnumerator ShootEnemy()
    {
        if (existShootBiont && !existShootBiont.isDead)
        { 
        yield return new WaitForSeconds(delayshoottime);
        SetState(StateEnum.Attack);
        shootcounts = 0;
        while (shootcounts < shootnum)
        {

            fixGunAngle();

            normalAttack.gameObject.SetActive(false);
            normalAttack.gameObject.SetActive(true);

            if (gunani)
            {
                if (!gunani.GetBool("isplay"))
                {
                    gunani.SetBool("isplay", true);

                }
            }


            count2missile++;
            yield return new WaitForSeconds(shootcountstime);
            // Unity's null check also treats a destroyed target as null, so a killed target ends
            // the burst.
            if (existShootBiont == null)
            {
                break;
            }
            shootcounts++;
        }
        shootcounts = 0;
        SetState(StateEnum.Move);

        if (count2missile >= shootnumtomissile)
        {
            count2missile = 0;
            DoSkill();

        }
        }
    }

    private void resetiscanshoot()
    {
        iscanshoot = true;
    }

    /// <summary>
    /// Clears the hurt flag directly before the poll moves the plane to Stand.
    /// </summary>
    private void hurtfinish()
    {
        myAnimator.SetBool("ishurting", false);
    }

    private void ShootOtherBullets(float nowtime)
    {
    }

    /// <summary>
    /// Polled every frame in Attack. It starts a new burst only when pershoottime has passed since
    /// the last one, or when none has fired yet.
    /// </summary>
    private void DoAttack()
    {
        float nowshootime = Time.time;
        if (lastshoottime == 0 || (nowshootime - lastshoottime) >= pershoottime)
        {
            lastshoottime = nowshootime;
            StopCoroutine(ShootEnemy());
            StartCoroutine(ShootEnemy());
        }
    }

    /// <summary>
    /// Polls the Animator on layer 0 every frame. Most transitions fire when the named clip has
    /// played through once, with normalizedTime of at least 1, so renaming a clip state in the
    /// controller stops that transition.
    /// </summary>
    private void SetCheckAnimState()
    {
        curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        switch (curStateType)
        {
            case StateEnum.Move:
                if (lastflytime != -1)
                {
                    float nowt = Time.time;
                    if (nowt - lastflytime >= speflytime)
                    {
                        lastflytime = nowt;

                        SetState(StateEnum.SpecialFly);
                    }
                }

                break;
            case StateEnum.MoveBack:
                break;
            case StateEnum.Stand:
                if (laststandtime != -1)
                {
                    float nowt = Time.time;
                    if (nowt - laststandtime >= spestandtime)
                    {
                        laststandtime = nowt;

                        SetState(StateEnum.SpecialStand);
                    }
                }
                break;
            case StateEnum.Attack:
                if (curStateType != StateEnum.Hurt)
                {
                    DoAttack();
                }

                break;
            case StateEnum.Hurt:
                if (curAnimatorStateInfo.IsName("Hurt") && curAnimatorStateInfo.normalizedTime >= 1.0f)
                {
                    hurtfinish();
                    SetState(StateEnum.Stand);
                }
                break;

            // When the death clip ends, the body is hidden and the revive panel opens. relife is
            // the path back.
            case StateEnum.Dead:
                if (curAnimatorStateInfo.IsName("Dead") && curAnimatorStateInfo.normalizedTime >= 1.0f)
                {
                    jishen.SetActive(false);
                    PanelGameRelive.OpenPanel();
                }
                break;

            case StateEnum.ToFly:
                if (curAnimatorStateInfo.IsName("Tofly") && curAnimatorStateInfo.normalizedTime >= 1.0f)
                {
                    SetState(StateEnum.Stand);
                }



                break;

            case StateEnum.SpecialFly:
                if (curAnimatorStateInfo.IsName("Specialfly") && curAnimatorStateInfo.normalizedTime >= 1.0f)
                {
                    EtoSetState(StateEnum.Stand);
                }
                break;


            case StateEnum.SpecialHurt:
                if (curAnimatorStateInfo.IsName("Specialhurt") && curAnimatorStateInfo.normalizedTime >= 1.0f)
                {
                    EtoSetState(StateEnum.Stand);
                }
                break;

            case StateEnum.SpecialStand:
                if (curAnimatorStateInfo.IsName("Specialstand") && curAnimatorStateInfo.normalizedTime >= 1.0f)
                {
                    EtoSetState(StateEnum.Stand);
                }
                break;
            #region FlyShoot State

            // Uses SetAnimParam because SetState refuses every change while in FlyShoot_Fly. It
            // also tells FlyShootModel to switch to its idle phase.
            case StateEnum.FlyShoot_Fly:
                if (curAnimatorStateInfo.IsName("FlyShoot_Fly") && curAnimatorStateInfo.normalizedTime>=1.0f)
                {
                    BeInFlyModelAni = true;
                    SetAnimParam(StateEnum.FlyShoot_Idle);
                    FlyShootModel.self.SetFlyModel(FlyModelState.Fly_Idle);
                }

                break;
            case StateEnum.FlyShoot_In:
                break;
            // After a hurt clip in fly mode the plane returns straight to FlyShoot_Attack.
            case StateEnum.FlyShoot_Hurt:
                if (curAnimatorStateInfo.IsName("FlyShoot_Hurt") && curAnimatorStateInfo.normalizedTime >= 1.0f)
                {
                    SetAnimParam(StateEnum.FlyShoot_Attack);
                }
                break;
            case StateEnum.FlyShoot_Ready:
                if (curAnimatorStateInfo.IsName("FlyShoot_Ready") && curAnimatorStateInfo.normalizedTime >= 1.0f)
                {
                    if (istryfly)
                    {
                        SetState(StateEnum.FlyShoot_Fly);
                    }
                    else
                    {
                        FlyShootModel.self.SetFlyModel(FlyModelState.Fly_Run);
                    }
                }
                break;
            case StateEnum.FlyShoot_Try:
                if (curAnimatorStateInfo.IsName("FlyShoot_Try") && curAnimatorStateInfo.normalizedTime >= 1.0f)
                {
                    SetState(StateEnum.FlyShoot_Fly);
                }
                break;
            #endregion
        }
    }

    private void SetCheckKeyboard()
    {
    }

    public void SetControlAttack()
    {
        SetState(StateEnum.Attack);
    }

    /// <summary>
    /// Damage is ignored while iswudi or BeInvincible is set, during a boss camera intro, while a
    /// card shield is active, or after death. Hurt visuals play before HP is reduced, and reaching
    /// 0 or below triggers death.
    /// </summary>
    public override void SetReceiveAttack(int attack, Vector3 force, bool isCrit, HurtType hurtType, float debuffTm, HurtEffectType hurtEffectType)
    {
        if (iswudi || BeInvincible || Data.self.BeBossComeCamera || Data.self.beUseCardShield)
        {
            return;
        }
        if (isDead)
        {
            return;
        }

        bodyhurtshow(hurtType, force);
        curHp -= attack;
        if (curHp <= 0)
        {
            isDead = true;
            Data.self.SetPlayEffectAC(deadAudioClip);
            PlaneDeadBom.SetActive(true);

            PlaneDeadBom.GetComponent<ParticleSystem>().Play();
            if (MyHPTF)
            {
                MyHPTF.SetActive(false);
            }

            SetState(StateEnum.Dead);
        }
    }

    /// <summary>
    /// In fly mode every hit that does not land during FlyShoot_Hurt tints the plane and restarts
    /// FlyShoot_Hurt. The hurt sound is throttled by showHurtAudio, which a Tool.SetCoroutine
    /// callback scheduled with 1 clears again. In ground mode the reaction depends on hurtType.
    /// </summary>
    private void bodyhurtshow(HurtType hurtType, Vector3 force)
    {
        if (Data.self.beFlyModel)
        {
            if (curStateType != StateEnum.FlyShoot_Hurt)
            {
                turnRed();
                if (!showHurtAudio)
                {
                    showHurtAudio = true;
                    Data.self.SetPlayEffectAC(greathurtaudio);
                    
                    Tool.SetCoroutine(this, () =>
                     {
                       
                         showHurtAudio = false;
                     }, 1);
                }
                SetAnimParam(StateEnum.FlyShoot_Hurt);
            }
        }
        else
        {
            if (hurtType == HurtType.Red)
            {
                turnRed();
            }
            else if (hurtType == HurtType.HardHurt)
            {
                Data.self.SetPlayEffectAC(greathurtaudio);
                SetState(StateEnum.Hurt);
            }
            else if (hurtType == HurtType.SpecialHurt)
            {
                SetState(StateEnum.SpecialHurt);
            }
        }
       
    }


    /// <summary>
    /// Tints each body's last material red with 0.25 alpha and schedules a restore after 0.3
    /// seconds. Every hit schedules its own restore.
    /// </summary>
    public void turnRed()
    {
        if (setTurnRed)
        {
            setTurnRed.TurnRed();
           
        }
        for (int i = 0; i < followbody.Length; i++)
        {
            if (followbody[i])
            {
                int c = followbody[i].GetComponent<Renderer>().materials.Length;
                if (c > 1)
                {
                    followbody[i].GetComponent<Renderer>().materials[c - 1].SetColor("_TintColor", new Color(1, 0, 0, 0.25f));
                }
            }
        }

        Invoke("resetbodycol", 0.3f);
    }

    /// <summary>
    /// Writes oldcol back to the last material of each body that has more than one material.
    /// </summary>
    private void resetbodycol()
    {

        for (int i = 0; i < followbody.Length; i++)
        {
            if (followbody[i])
            {
                int c = followbody[i].GetComponent<Renderer>().materials.Length;
                if (c > 1)
                {
                    followbody[i].GetComponent<Renderer>().materials[c - 1].SetColor("_TintColor", oldcol);
                }
            }
        }
    }

    /// <summary>
    /// Starting fly mode hides the normal attack, lifts the plane 1000 units in y and shows the
    /// secondary camera offset by cameraDeepth in x. It also creates the transition cloud once as a
    /// child and hides the game panel parts. UpdateFlyTouchMove finishes the transition when the
    /// cloud animation ends. Stopping fly mode hides the fly-shoot object and returns to Stand.
    /// </summary>
    public void SetFlyModel(FlyShootModel shootModel, bool beStart)
    {
        if (beStart)
        {
            normalAttack.gameObject.SetActive(false);
            fixgunanglebystand();
            SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_FlyToSky);
            SetAnimParam(StateEnum.FlyShoot_Fly);
            if (flyInCamera)
            {
                flyInCamera.SetActive(true);
                flyInCamera.transform.position = new Vector3(myTF.position.x + FlyShootModel.self.cameraDeepth, flyInCamera.transform.position.y, flyInCamera.transform.position.z);
            }
            myTF.position = new Vector3(myTF.position.x, myTF.position.y + 1000, myTF.position.z);
            if (flyChangeAniCloud == null)
            {
                var pos = Data.self.FlyModelChangeAni.transform.localPosition;
                GameObject tmpGo = Instantiate(Data.self.FlyModelChangeAni);
                tmpGo.transform.SetParent(myTF);
                tmpGo.transform.localPosition = pos;
                flyChangeAniCloud = tmpGo.GetComponent<Animator>();
            }
            flyChangeAniCloud.gameObject.SetActive(true);
            if (GamePanel.self)
            {
                GamePanel.self.nomalPanel.SetActive(false);
                GamePanel.self.taskTopShow.SetActive(false);
                GamePanel.self.pauseObj.SetActive(false);
            }
            
        }
        else
        {
            if (flyShoot)
            {
                flyShoot.SetActive(false);
            }
            SetAnimParam(StateEnum.Stand);
        }
    }

    /// <summary>
    /// Starts 30 units behind targetPos in z and tweens forward over 2 seconds. Standby is lifted
    /// only when the tween completes, then FlyShoot_Ready plays.
    /// </summary>
    private void SetFlyModelComeIn()
    {
        EtoSetState(StateEnum.FlyShoot_In);
        myTF.position = FlyShootModel.self.targetPos.position - new Vector3(0, 0, 30);
        myTF.DOMove(myTF.position + new Vector3(0, 0, 30), 2).OnComplete(() =>
        {
            isstandby = false;
            EtoSetState(StateEnum.FlyShoot_Ready);
        });
    }

    public void ShowFlyComeInAni()
    {
        if (FlyComeInAni == null)
        {
            return;
        }
        Data.self.objectPool.SetSpawn(FlyComeInAni, myTF.position, Quaternion.identity);
    }

    #region FlyShoot model operator
    public GameObject flyShoot;
    public GameObject flyInCamera;
    public float flyMoveSpeed;
    public float flyMoveMaxSpeed;
    public float flyMoveASpeed;
    public GameObject FlyComeInAni;
    private Animator flyChangeAniCloud;
    [System.NonSerialized]
    public bool BeInFlyModelAni = false;
    private bool BeControlMove = false;
    private Vector3 capsuleColliderCenterV3;
    private float curFlyMoveSpeed;
    private float addAspeedTime;
    private bool beChangeFlyAni = false;
    [System.NonSerialized]
    public bool beChangeFlyAniOver;
    private float changeFlyTime;
    /// <summary>
    /// Turning control on shows the fly-shoot object and enters FlyShoot_Attack; turning it off
    /// hides the object and goes idle.
    /// </summary>
    public void SetFlyControl(bool BeCon)
    {
        if (BeCon)
        {
            BeControlMove = true;
            if (flyShoot)
            {
                flyShoot.SetActive(true);
            }
            EtoSetState(StateEnum.FlyShoot_Attack);
        }
        else
        {
            BeControlMove = false;
            if (flyShoot)
            {
                flyShoot.SetActive(false);
            }
            EtoSetState(StateEnum.FlyShoot_Idle);
        }
    }

    /// <summary>
    /// Without control, queued steering deltas are dropped so none are applied later. On Android
    /// only a first touch in the Moved phase counts as touching. Elsewhere the left mouse button is
    /// used.
    /// </summary>
    private void UpdateTouchMove(Camera cameraT)
    {
        if (!BeControlMove)
        {
            if (movePosList.Count > 0)
            {
                movePosList.Clear();
            }
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount >= 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                self.SetFlyShootModelMove(cameraT, Input.GetTouch(0).position, true);
            }
            else
            {
                self.SetFlyShootModelMove(cameraT, Input.mousePosition, false);
            }
        }
        else
        {
            if (Input.GetMouseButton(0))
            {
                self.SetFlyShootModelMove(cameraT, Input.mousePosition, true);
            }
            else
            {
                self.SetFlyShootModelMove(cameraT, Input.mousePosition, false);
            }
        } 
    }

    /// <summary>
    /// Projects the screen point onto the plane's depth. xDis is the camera-to-plane distance in x,
    /// and the y and z offsets are that distance times the tangent of the angle between the camera
    /// forward and the ray projected onto each plane. Releasing zeroes both samples. Because
    /// lastTouch starts at zero, the first two samples only seed lastTouch and nowTouch, and deltas
    /// are queued from the third sample on.
    /// </summary>
    public void SetFlyShootModelMove(Camera cameraT, Vector3 touchPos, bool beTouch)
    {
        if (!beTouch)
        {
            if (beTouchPoint)
            {
                lastTouch = Vector3.zero;
                nowTouch = Vector3.zero;
            }
            beTouchPoint = false;
            return;
        }
        var camTransform = cameraT.transform;
        float xDis = camTransform.position.x - myTF.position.x;
        Ray ray = cameraT.ScreenPointToRay(touchPos);
        var ray2 = ray.direction;
        Vector3 posV3 = myTF.position;
        posV3.y = camTransform.position.y + xDis * Mathf.Sign(ray2.y) * (Mathf.Tan(Tool.GetAngleToRadian(Vector3.Angle(camTransform.forward, new Vector3(ray2.x, ray2.y, 0)))));
        posV3.z = camTransform.position.z + xDis * Mathf.Sign(ray2.z) * (Mathf.Tan(Tool.GetAngleToRadian(Vector3.Angle(camTransform.forward, new Vector3(ray2.x, 0, ray2.z)))));
        beTouchPoint = true;

        if (lastTouch == Vector3.zero)
        {
            lastTouch = nowTouch;
            nowTouch = posV3;
        }
        else
        {
            lastTouch = nowTouch;
            nowTouch = posV3;
            movePosList.Add(nowTouch - lastTouch);
        }
    }

    /// <summary>
    /// Handles the cloud transition: the background swaps once at 10 percent of the animation. At
    /// the end, the plane's screen position in flyInCamera is converted to a world position in the
    /// main camera, and the plane tweens to targetPos over 0.5 seconds. Steering runs only in the
    /// Fly_Run phase while control is on.
    /// </summary>
    private void UpdateFlyTouchMove()
    {
        if (!Data.self.beFlyModel)
        {
            return;
        }

        if (flyChangeAniCloud && flyChangeAniCloud.gameObject.activeSelf)
        {
            var curAni = flyChangeAniCloud.GetCurrentAnimatorStateInfo(0);
            
            if(!beChangeFlyAni && curAni.normalizedTime > 0.1f)
            {
                beChangeFlyAni = true;
                FlyShootModel.self.SetChangeFlyBackGround();
            }

            if (curAni.normalizedTime >= 1)
            {

                var screenPos = flyInCamera.GetComponent<Camera>().WorldToScreenPoint(myTF.position);
                flyChangeAniCloud.gameObject.SetActive(false);
                flyInCamera.gameObject.SetActive(false);
                Vector3 wordPos = Camera.main.ScreenToWorldPoint(screenPos);
                beChangeFlyAniOver = true;
                myTF.position = wordPos;
                myTF.DOMove(FlyShootModel.self.targetPos.position, 0.5f).OnComplete(() => { beChangeFlyAniOver = true; ; });
            }
        }
        if (FlyShootModel.self.curFlyModelState != FlyModelState.Fly_Run)
        {     
            return;
        }
        if (!BeControlMove)
        {
            return;
        }
        UpdateTouchMove(CameraMgr.self.thisCamera);
        DoMoveTouch();
        AdjustPostion();

    }
    private bool beTouchPoint;
    private Vector3 lastTouch;
    private Vector3 nowTouch;
    private Vector3 offest;
    private Vector3 moveTouchPos;
    private bool beMove;
    private float stayNoMove;
    /// <summary>
    /// Applies queued touch deltas at a speed that grows by flyMoveASpeed per second. For example,
    /// at speed 10 and a 0.02 second frame the budget is 0.2. With deltas of 0.15 and 0.3, the
    /// first is applied fully and 0.05 of the second, leaving 0.25 queued. Without input, or after
    /// a stall, the speed drops back to flyMoveSpeed.
    /// </summary>
    private void DoMoveTouch()
    {
        if (movePosList.Count >= 1 && !StayNoMove())
        {
            curFlyMoveSpeed += flyMoveASpeed * Tool.deltaTime;
            float caculSpeed = curFlyMoveSpeed * Tool.deltaTime;
            float tmpSpeed = 0;
            while (true)
            {
                if (movePosList[0].magnitude < (caculSpeed - tmpSpeed))
                {
                    myTF.position += movePosList[0];
                    tmpSpeed += movePosList[0].magnitude;
                    movePosList.RemoveAt(0);
                }
                else
                {
                    myTF.position += (movePosList[0].normalized) * (caculSpeed - tmpSpeed);
                    movePosList[0] = movePosList[0] - movePosList[0].normalized * (caculSpeed - tmpSpeed);
                    break;
                }
                if (movePosList.Count <= 0)
                {
                    break;
                }
            }
        }
        else
        {
            curFlyMoveSpeed = flyMoveSpeed;
        }
    }

    /// <summary>
    /// Adds frame time while the head delta is shorter than 0.1. After 0.5 seconds it returns true
    /// once and restarts the count. Any longer head delta, or an empty queue, resets the count.
    /// </summary>
    public bool StayNoMove()
    {
        if (movePosList.Count >= 1)
        {
            if (movePosList[0].magnitude < 0.1f)
            {
                stayNoMove += Tool.deltaTime;
                if (stayNoMove >= 0.5f)
                {
                    stayNoMove = 0;
                    return true;
                }
                return false;
            }
        }
        stayNoMove = 0;
        return false;
    }

    private List<Vector3> movePosList = new List<Vector3>();
    /// <summary>
    /// Keeps the plane inside the camera area with a 1 unit margin on each side. For example, with
    /// cameraLimitZ 0 and cameraZArea 20, z stays between 1 and 19.
    /// </summary>
    private void AdjustPostion()
    {
        if (myTF.position.z > FlyShootModel.self.cameraLimitZ - 1 + FlyShootModel.self.cameraZArea)
        {
            Tool.SetPositionZ(myTF, FlyShootModel.self.cameraLimitZ - 1 + FlyShootModel.self.cameraZArea);
        }
        else if (myTF.position.z < FlyShootModel.self.cameraLimitZ + 1)
        {
            Tool.SetPositionZ(myTF, FlyShootModel.self.cameraLimitZ + 1);
        }


        if (myTF.position.y > FlyShootModel.self.cameraLimitY + FlyShootModel.self.cameraYArea - 1)
        {
            Tool.SetPositionY(myTF, FlyShootModel.self.cameraLimitY + FlyShootModel.self.cameraYArea - 1);
        }
        else if (myTF.position.y < FlyShootModel.self.cameraLimitY + 1)
        {
            Tool.SetPositionY(myTF, FlyShootModel.self.cameraLimitY + 1 );
        }
    }

    /// <summary>
    /// True only while the player is steering in FlyShoot_Attack.
    /// </summary>
    public bool BeFlyShoot()
    {
        if (curStateType == StateEnum.FlyShoot_Attack)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region Fly Model Skill
    public FollowCFlySkill flySkill;
    /// <summary>
    /// Starts the fly skill and sets BeInvincible, which makes SetReceiveAttack ignore hits;
    /// nothing in this class clears it again.
    /// </summary>
    public void SetFlySkill()
    {
        if (flySkill == null)
        {
            return;
        }
        flySkill.SetFlySkill();
        BeInvincible = true;

    }
    #endregion
}
