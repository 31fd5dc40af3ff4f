/*
 * Lets the player arm up to three item cards before a level starts. Each slot shows how many of
 * its item are stored. A click toggles that card's armed flag, and switching a card on plays a tip
 * animation with the item's name and description, a sound and a particle sweep. Enabling the
 * object clears all flags and reloads the counts from ItemManager. The panel that starts the level
 * reads the public flags, and this class never spends an item itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CardControl : MonoBehaviour {

    /// <summary>
    /// cardNums, cardUses and cardItems are parallel arrays indexed by slot. cardItems[i] is the
    /// item counted in cardNums[i] and marked as armed by cardUses[i]. OnEnable indexes cardItems
    /// by cardNums' length, so cardItems needs at least that many entries.
    /// </summary>
    public Text[] cardNums;
    public Transform[] cardUses;
    public LogmentItemEnum[] cardItems;
    public GameObject useCardTip;
    public Animator useCardTipAni;
    public Text cardName;
    public Text cardDetials;

    public Transform cardParticle;
    /// <summary>
    /// The particle moves moveDis along world x from its starting point, taking moveTm seconds.
    /// </summary>
    public float moveDis;
    public float moveTm;

    /// <summary>
    /// Armed flags, cleared on every enable and toggled by SetUseCard.
    /// </summary>
    [HideInInspector] public bool beUseCardCoin;
    [HideInInspector] public bool beUseCardTime;
    [HideInInspector] public bool beUseCardShield;
    /// <summary>
    /// Captured once in Awake, so every sweep restarts from the same spot even when the previous
    /// tween was cut short.
    /// </summary>
    Vector3 initParticlePos;

    void Awake()
    {
        initParticlePos = cardParticle.position;
    }

    void OnEnable()
    {
        beUseCardCoin = false;
        beUseCardShield = false;
        beUseCardTime = false;
        for (int i = 0; i < cardNums.Length; i++)
        {
            // Counts are read once per enable, so toggling a card does not change the number
            // shown.
            cardNums[i].text = ItemManager.GetInstance.GetItem(cardItems[i]).Count.ToString();
             
        }
        for(int i = 0; i < cardUses.Length; i++)
        {
            cardUses[i].gameObject.SetActive(false);
        }

        useCardTip.SetActive(false);
        cardParticle.gameObject.SetActive(false);
    }


    void Update()
    {
        if (useCardTip.activeSelf)
        {
            // A normalized time of 1.0 means layer 0 has played through once, so the tip hides
            // when its clip ends.
            if (useCardTipAni.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
            {
                useCardTip.SetActive(false);
            }
        }
    }

    public void SetUseCard(int index)
    {
        // A card with a count of zero or less ignores clicks, so it can't be toggled either way.
        if (ItemManager.GetInstance.GetItem(cardItems[index]).Count <= 0)
        {
            return;
        }

        // A second click on an armed card disarms it and hides its marker without replaying the
        // tip. Items other than the three checked ones do nothing.
        if (cardItems[index] == LogmentItemEnum.Item_Card_Cion)
        {
            beUseCardCoin = !beUseCardCoin;
            cardUses[index].gameObject.SetActive(beUseCardCoin);
            if (beUseCardCoin)
            {
                ShowUseCardTipAni(index,cardItems[index]);
            }

        }
        else if(cardItems[index] == LogmentItemEnum.Item_Card_Shield)
        {
            beUseCardShield = !beUseCardShield;
            cardUses[index].gameObject.SetActive(beUseCardShield);
            if (beUseCardShield)
            {
                ShowUseCardTipAni(index,cardItems[index]);
            }
        }
        else if(cardItems[index] == LogmentItemEnum.Item_Card_Time)
        {
            beUseCardTime = !beUseCardTime;
            cardUses[index].gameObject.SetActive(beUseCardTime);
            if (beUseCardTime)
            {
                ShowUseCardTipAni(index,cardItems[index]);
            }
        }
        
    }

    void ShowUseCardTipAni(int index, LogmentItemEnum itemEnum)
    {
        useCardTip.SetActive(true);
        // Rewinds to normalized time 0 so that Update's end-of-clip check starts over each time a
        // card is armed.
        useCardTipAni.Play(string.Empty, -1, 0);

        cardName.text = ItemManager.GetInstance.GetItem(itemEnum).name;
        cardDetials.text = ItemManager.GetInstance.GetItem(itemEnum).description;

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_PropTip);

        // Kills any running sweep first, so the old tween can't keep moving the particle or hide
        // it partway through the new sweep.
        cardParticle.DOKill();

        cardParticle.gameObject.SetActive(true);

        cardParticle.position = initParticlePos;

        // For example, with moveDis 200 and moveTm 0.5 the particle slides from the start point to
        // 200 units further along x in half a second, then hides.
        cardParticle.DOMove(initParticlePos + new Vector3(moveDis,0,0),moveTm).OnComplete(delegate()
        {
            cardParticle.gameObject.SetActive(false);
        });
    }


}
