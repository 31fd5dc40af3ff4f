/*
 * Runs one flying companion skill unit through three phases. It flies forward for moveTime, then
 * spawns bullets at a fixed interval for ShootBulletAllTime while killing unmarked enemies it has
 * passed in z. After the track delay set by SetInit, it picks an on-screen sky enemy and homes in
 * on it. Hitting that enemy deals damage scaled by companion level, spawns a death effect and
 * recycles the unit. The chosen enemy is marked BeTrackered so other units prefer different
 * targets, and the mark is cleared on hit or disable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FlySkillObj : MonoBehaviour
{
    public GameObject bulletObj;
    public float ShootBulletAllTime;
    public float shootBulletDelayTime;

    public GameObject topAni;
    public GameObject backAni;

    private Transform myTF;
    public float moveSpeed = 280f;
    public float moveTime = 31f;
    public float moveTrackSpeed = 600f;
    public int attack;
    public int addAttack;
    public HurtType hurtt = HurtType.Red;
    /// <summary>
    /// Damage for the homing hit: attack plus companion level times addAttack, e.g. 50 + 3 × 10 =
    /// 80.
    /// </summary>
    private int attackDamage;

    public GameObject DeadEffect;
    public AudioClip DeadAudioClip;

    private bool BeStartShootBullet;
    private bool BeGetTrackerObj;
    private bool BeTracker;
    private Biont TrackerBiont;

    private float curMoveTime;
    private float curShootTime;
    private float curShootDelayTime;
    private float distanceCamera;
    private float curTrackDelayTime;
    private Vector3 trackObjPos;

    void Awake()
    {
        myTF = transform;
    }
    void OnEnable()
    {
        BeStartShootBullet = false;
        topAni.SetActive (true);
        backAni.SetActive (true);
        // Horizontal distance to the camera, reused as the depth for the off-screen check once
        // tracking starts.
        distanceCamera = Mathf.Abs(myTF.position.x - Camera.main.transform.position.x);
        curMoveTime = moveTime;
        curShootTime = ShootBulletAllTime;
        curShootDelayTime = shootBulletDelayTime;
        BeTracker = false;
        BeGetTrackerObj = false;
        TrackerBiont = null;
        attackDamage = attack + Data.self._saveFollowC[Data.self.curFollowCI].level * addAttack;
        trackObjPos = Vector3.zero;
    }
    /// <summary>
    /// Releases the target mark so other units can choose this enemy again.
    /// </summary>
    void OnDisable()
    {
        if (TrackerBiont)
        {
            TrackerBiont.BeTrackered = false;
        }
    }
    void Update()
    {
        if (Data.self.isGameWin)
        {
            gameObject.SetActive(false);
            return;
        }
        UpdateMove();
        if (BeStartShootBullet)
        {
            // The shooting phase lasts while curShootTime stays positive; after that, the tracking
            // countdown from SetInit runs down.
            curShootTime -= Tool.deltaTime;
            if (curShootTime > 0)
            {
                ShootBullet();
                CheckEnemyPosition();
                if (FollowC.self.isDead)
                {
                    gameObject.SetActive(false);
                    return;
                }
            }
            else
            {
                curTrackDelayTime -= Tool.deltaTime;
                if (curTrackDelayTime <= 0)
                {
                    BeTracker = true;
                    // Runs every frame in this branch, but GetTargetBiont returns early once a
                    // target is held.
                    GetTargetBiont();
                    backAni.SetActive (false);
                    if (FollowC.self)
                    {
                        FollowC.self.BeInvincible = false;
                    }
                }
            }
            // Once tracking, leaving the camera view ends the unit, which also covers a missed or
            // dead target.
            if (BeTracker && !Tool.CheckInCamera(myTF, distanceCamera))
            {
                gameObject.SetActive(false);
                return;
            }
        }
    }
    /// <summary>
    /// Called by the spawner right after spawning; sets how long to wait after shooting ends before
    /// homing.
    /// </summary>
    public void SetInit(float trackdelay)
    {
        curTrackDelayTime = trackdelay;
    }
    private void UpdateMove()
    {
        float targetSpeed = 0;
        // Phase one moves at constant speed until moveTime runs out, which starts shooting and
        // resets the shooting timers.
        if (curMoveTime > 0)
        {
            curMoveTime -= Tool.deltaTime;
            if (curMoveTime <= 0)
            {
                BeStartShootBullet = true;
                curShootTime = ShootBulletAllTime;
                curShootDelayTime = shootBulletDelayTime;
            }
            targetSpeed = moveSpeed;
        }
        else if (BeTracker)
        {
            // Aims at the target's body center each frame; with no live target, the unit keeps its
            // last heading at tracking speed.
            if (TrackerBiont && !TrackerBiont.isDead)
            {
                float _distance = Vector3.Distance(TrackerBiont.myTF.position, myTF.position);
                Quaternion _rot = Quaternion.LookRotation(TrackerBiont.bodyCenterV3 + trackObjPos - myTF.position, Vector3.up);
                myTF.rotation = _rot;
            }
            targetSpeed = moveTrackSpeed;
        }
        // Neither phase applies while shooting, so targetSpeed stays 0 and the unit holds still.
        myTF.Translate(myTF.forward.normalized * targetSpeed * Tool.deltaTime);
    }
    /// <summary>
    /// 計算射擊
    /// </summary>
    private void ShootBullet()
    {
        // The first bullet comes one full interval after shooting starts, then one every
        // shootBulletDelayTime, at most one per frame.
        curShootDelayTime -= Tool.deltaTime;
        if (curShootDelayTime > 0)
        {
            return;
        }
        curShootDelayTime = shootBulletDelayTime;
        GameObject b = Data.self.objectPool.SetSpawn(bulletObj, myTF.position, Quaternion.identity, null, true);
    }

    private void GetTargetBiont()
    {
        if (BeGetTrackerObj)
        {
            return;
        }
        // Candidates are live enemies on screen. Unmarked ones are picked at random first, and
        // already marked ones only when no unmarked enemy is visible.
        int count = Data.self.curSkyEnemyBionts.Count;
        List<Biont> listTracker = new List<Biont>();
        List<Biont> list = new List<Biont>();
        for (int i = 0; i < count; i++)
        {
            Vector3 enePos = Data.self.curSkyEnemyBionts[i].myTF.position;
            float _distance = Mathf.Abs(enePos.x - Camera.main.transform.position.x);
            if (!Data.self.curSkyEnemyBionts[i].isDead && Tool.CheckInCamera(Data.self.curSkyEnemyBionts[i].myTF, _distance))
            {
                if (Data.self.curSkyEnemyBionts[i].BeTrackered)
                {
                    listTracker.Add(Data.self.curSkyEnemyBionts[i]);
                }
                else
                {
                    list.Add(Data.self.curSkyEnemyBionts[i]);
                }
            }
        }
        if (list.Count > 0)
        {
            TrackerBiont = list[UnityEngine.Random.Range(0, list.Count)];
        }
        else if (listTracker.Count > 0)
        {
            TrackerBiont = listTracker[UnityEngine.Random.Range(0, listTracker.Count)];
        }

        // Once set, the target is kept for the rest of this use and marked so other units avoid
        // it.
        if (TrackerBiont != null)
        {
            BeGetTrackerObj = true;
            TrackerBiont.BeTrackered = true;
            Vector3[] pos = TrackerBiont.GetComponent<ObjectBase>().GetAttackArea();
        }

    }
    void OnTriggerEnter(Collider other)
    {
        // Only the chosen target triggers damage; other colliders are ignored.
        if (TrackerBiont && other.gameObject == TrackerBiont.gameObject)
        {
            ObjectBase ss = TrackerBiont.gameObject.GetComponent<ObjectBase>();
            // Replaces NON with Red so the hit never goes out without a hurt type.
            if (hurtt == HurtType.NON)
            {
                hurtt = HurtType.Red;
            }
            TrackerBiont.BeTrackered = false;
            ss.SetReceiveAttack(attackDamage, Vector3.zero, false, hurtt, 0, HurtEffectType.Normal);
            Pool.SetRecycleOrDestroy(gameObject);
            gameObject.SetActive(false);
            Vector3 dirpos2 = myTF.position + new Vector3(5f, 0f, 0f);
            if (ss.GetComponent<BossFly>())
            {
                // For a BossFly target, the effect is placed 5 units ahead in x, at a random
                // height and depth within half the capsule's height and radius around its body
                // center.
                dirpos2.y = ss.bodyCenterV3.y + UnityEngine.Random.Range(-ss.GetCapsuleCollider().height / 2f, ss.GetCapsuleCollider().height / 2f);
                dirpos2.z = ss.bodyCenterV3.z + UnityEngine.Random.Range(-ss.GetCapsuleCollider().radius / 2f, ss.GetCapsuleCollider().radius / 2f);
            }

            GameObject tempObj =Data.self.objectPool.SetSpawn(DeadEffect, dirpos2, Quaternion.identity, null, true);
            SoundEffectMgr.self.SetPlayEffectAC(DeadAudioClip);
        }
    }

    /// <summary>
    /// During shooting, enemies that are live, unmarked and behind the unit in z are killed
    /// outright.
    /// </summary>
    private void CheckEnemyPosition()
    {
        for (int i = 0; i < Data.self.curSkyEnemyBionts.Count; i++)
        {
            if (!Data.self.curSkyEnemyBionts[i].isDead && !Data.self.curSkyEnemyBionts[i].BeTrackered)
            {
                Vector3 enePos = Data.self.curSkyEnemyBionts[i].myTF.position;
                if (enePos.z < myTF.position.z)
                {
                    ObjectBase ss = Data.self.curSkyEnemyBionts[i].GetComponent<ObjectBase>();
                    if (ss)
                    {
                        ss.SetDead();
                    }
                }
            }
        }
    }
}
