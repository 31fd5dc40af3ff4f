/*
 * Shows staggered pop-in tips for the power-up cards flagged in Data.self (coin, shield, time) and
 * manages the shield effects on the player and its follower. SetCardTip starts one scaling
 * coroutine per active card and counts the running ones in tipAniIndex. When the last one
 * finishes, Update waits allCardTipShowTM and then hides the tip panel. Shield effects come from
 * the object pool and are recycled after playerShieldCardTime. That time only counts while
 * Data.self.bePlayerShieldStartTime is set.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class CardControlEffect : MonoBehaviour
{   
    /// <summary>
    /// 道具提示图片父对象
    /// </summary>
    public GameObject useCardTip;
    /// <summary>
    /// 道具使用提示文字父对象
    /// </summary>
    public Transform[] cardTips;

    /// <summary>
    /// Paired with cardTips by index, so it needs at least as many entries as cardTips.
    /// </summary>
    public Transform[] cardTipPartical;

    [CNName("每个卡片出现间隔时间", false)]
    public float cardTipAniDelay;
    [CNName("卡片提示时间", false)]
    public float allCardTipShowTM;
    bool beCardTipAni;
    bool beCardTipAniOver;
    int curCardTip;
    float delayCardTip;

    GameObject playerShieldEffect_T;
    GameObject playerShieldEffect_P;
    bool beShowPlayerShield;
    float showShieldTM;
    /// <summary>
    /// Incremented when a tip coroutine starts and decremented when its bounce ends; zero means
    /// every tip has finished.
    /// </summary>
    private int tipAniIndex = 0;//Tip动画特效执行个数
    private void Update()
    {
        UpdatePlayerShield();

        // Display time is counted only after every tip animation has finished.
        if (beCardTipAniOver)
        {

            delayCardTip += Tool.deltaTime;
            if (delayCardTip >= allCardTipShowTM)
            {
                beCardTipAniOver = false;

                useCardTip.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 隐藏提示
    /// </summary>
    void HideTransform()
    {
        useCardTip.SetActive(false);
        for (int i = 0; i < cardTips.Length; i++)
        {
            cardTips[i].gameObject.SetActive(false);
            cardTipPartical[i].gameObject.SetActive(false);
        }
    }

    public void SetCardTip()
    {
        //关闭之前开启的
        curCardTip = 0;
        tipAniIndex = 0;
        beCardTipAni = true;
        beCardTipAniOver = false;
        delayCardTip = 0;
        float delay = 0;
        bool beSetOn = false;
        // Hides everything first so tips from an earlier call do not stay visible.
        HideTransform();

        //设置开启
        useCardTip.SetActive(true);
        // The object must be active before StartCoroutine, which Unity refuses on inactive
        // GameObjects.
        gameObject.SetActive(true);
        for (int i = 0; i < cardTips.Length; i++)
        {
            bool tempBe = false;
            // Indices map to cards: 0 coin, 1 shield, 2 time. Tips beyond index 2 are never shown.
            if (Data.self.beUseCardAddCoin && i == 0)
            {
                tempBe = true;
            } else if (Data.self.beUseCardShield && i == 1)
            {
                tempBe = true;
                SetPlayerShield();
            } else if (Data.self.beUseCardAddTime && i == 2)
            {
                tempBe = true;
            }

            if (tempBe)
            {
                StartCoroutine(showCardTip(cardTips[i], i, delay));
                // Each shown tip starts cardTipAniDelay after the previous shown one. With 0.3 and
                // coin plus time active, coin starts at 0 and time at 0.3.
                delay += cardTipAniDelay;
                beSetOn = true;
            }
        }        
        // If no card flag was set, the panel and this object turn off again, so Update stops until
        // the next call.
        useCardTip.SetActive(beSetOn);
        gameObject.SetActive(beSetOn);
    }

    /// <summary>
    /// 显示道具提示文字
    /// </summary>
    /// <param name="index"></param>
    /// <param name="delay"></param>
    /// <returns></returns>
    IEnumerator showCardTip(Transform item, int index, float delay)
    {
        // Counted before the wait so tips still waiting on their delay keep the sequence from
        // ending early.
        tipAniIndex++;
        yield return new WaitForSeconds(delay);
        item.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        item.gameObject.SetActive(true);
        cardTipPartical[index].gameObject.SetActive(true);

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_PropItem);
        // Overshoot bounce 0.01 → 1.2 → 0.9 → 1.05 → 1, taking 0.4 s in total.
        item.DOScale(1.2f, 0.2f).OnComplete(() => {
            item.DOScale(0.9f, 0.1f).OnComplete(() => {
                item.DOScale(1.05f, 0.05f).OnComplete(() => {
                    item.DOScale(1, 0.05f).OnComplete(() =>
                    {
                        // Whichever animation finishes last sets beCardTipAniOver.
                        tipAniIndex--;
                        if (tipAniIndex <= 0)
                        {
                            beCardTipAniOver = true;
                        }
                    });
                });
            });
        });
    }

    void SetPlayerShield()
    {
        if (!Data.self.beUseCardShield)
        {
            return;
        }
        beShowPlayerShield = true;
        gameObject.SetActive(true);
        // Each effect spawns only when absent and its prefab is set; repeat calls keep the
        // existing effect and only restart the timer.
        if (playerShieldEffect_T == null && Data.self.PlayerShieldEffect != null)
        {
            playerShieldEffect_T = AddPlayerShield(Data.self.PlayerShieldEffect, Player.self.shieldParent.position, Player.self.shieldParent, Player.self.shieldPos);
        }
        if (playerShieldEffect_P == null && Data.self.PlaneShieldEffect != null)
        {
            playerShieldEffect_P = AddPlayerShield(Data.self.PlaneShieldEffect, FollowC.self.shieldParent.position, FollowC.self.shieldParent, FollowC.self.shieldPos);
            // The follower effect's rotation and scale are reset after it is parented.
            playerShieldEffect_P.transform.localEulerAngles = new Vector3(0, 0, 0);
            playerShieldEffect_P.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        // Restarting the timer gives the full shield duration from this call.
        showShieldTM = 0;
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_PropShieldApp);
    }
    GameObject AddPlayerShield(GameObject shieldEffect, Vector3 pos, Transform shieldParent, Vector3 localPos)
    {
        GameObject item = Data.self.objectPool.SetSpawn(shieldEffect, pos, Quaternion.identity, shieldParent, true);
        item.SetActive(true);
        // Spawned at the parent's position, then zeroed locally so it sits on the parent. A
        // PlayerShield component, if any, receives the offset.
        item.transform.localPosition = Vector3.zero;
        if (item.GetComponent<PlayerShield>())
        {
            item.GetComponent<PlayerShield>().SetShieldPosition(localPos);
        }
        return item;
    }
    void UpdatePlayerShield()
    {
        // Time accumulates only while both flags are set, so clearing bePlayerShieldStartTime
        // pauses the countdown.
        if (beShowPlayerShield && Data.self.bePlayerShieldStartTime)
        {
            showShieldTM += Tool.deltaTime;
            if (showShieldTM >= Data.self.playerShieldCardTime)
            {
                beShowPlayerShield = false;
                if (playerShieldEffect_T)
                {
                    Pool.SetRecycleOrDestroy(playerShieldEffect_T);
                }
                playerShieldEffect_T = null;

                if (playerShieldEffect_P)
                {
                    Pool.SetRecycleOrDestroy(playerShieldEffect_P);
                }
                playerShieldEffect_P = null;

                // Clearing the card flag also stops SetPlayerShield from respawning the effect
                // until the flag is set again.
                Data.self.beUseCardShield = false;
            }
        }
    }
}
