/*
 * Draws a boss health bar that splits hp into layers of MaxHp each. The top image shows the
 * current layer's fill over a bottom image in the next layer's sprite. A sprite number shows the
 * layer count, and a text shows the percentage of the boss's total hp. showBossHp is called on
 * each hp change; the panel hides itself once hp reaches zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BossHp : MonoBehaviour
{

    public Image bossName;
    public Text hpB;
    public Image hpTop;
    public Image hpBottom;
    public RectTransform hpNum;
    public SpriteNumber hpLanNums;//血条倍数
    public Sprite[] hpImgs;

    public Sprite[] nameImg;

    private ChapterBossEnum bossEnum;
    bool showHp;
    private void OnEnable()
    {
        hpBottom.fillAmount = 1;
        hpTop.fillAmount = 1;
        // The name sprite is indexed by the boss enum of the currently selected chapter.
        bossName.sprite = nameImg[(int)ChapterMgr.self.chaptersCtrl[Data.self.selectChapterI].bossEnum];
        showHp = true;
    }
    int _lannums;
    int rat;

    int curhp;
    private void Update()
    {
        if (curhp <= 0)
        {
            gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 更新生命信息
    /// </summary>
    /// <param name="hp">当前hp</param>
    /// <param name="MaxHp">当前最大血量</param>
    /// <param name="AllMaxHp">boss总血量</param>
    public void showBossHp(int hp, int MaxHp, int AllMaxHp, ChapterBossEnum bossEnum)
    {
        // showHp forces a name refresh on the first update after each enable.
        if (this.bossEnum != bossEnum ||showHp)
        {
            showHp = false;
            this.bossEnum = bossEnum;
            bossName.sprite = nameImg[(int)bossEnum];
        }

        if (MaxHp <= 0 || AllMaxHp <= 0)
        {
            print("Boss属性有误"+"     maxHP = "+ MaxHp+",      AllMaxHp = " + AllMaxHp);
            return;
        }
        curhp = hp;
        if (hp <= 0)
        {
            gameObject.SetActive(false);
        }
        else if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            bossName.sprite = nameImg[(int)bossEnum];
        }

        // Layer count and in-layer percent: hp 250 with MaxHp 100 gives 3 layers, and rat
        // 250%100*100/100 = 50, so the top fill is 0.5.
        int numLan = hp / MaxHp + 1;
        if (numLan < 1)
        {
            numLan = 1;
        }

        if (_lannums != numLan)
        {
            // The layer counter pulses to 1.2 and back whenever the layer count changes.
            hpNum.DOScale(1.2f, 0.2f).OnComplete(() => { hpNum.DOScale(1, 0.2f); });
        }
        _lannums = numLan;

        rat = hp % MaxHp * 100 / MaxHp;
        if (rat <= 0)
        {
            rat = 0;
        }

        // Float division then truncation, e.g. hp 250 of AllMaxHp 400 gives 62.
        int allrat = (int)((float)hp / AllMaxHp * 100);

        hpB.text = allrat + "%";

        if (numLan == 1)
        {
            hpLanNums.setNumber(1);
        }
        else
        {
            // At full hp that is an exact multiple of MaxHp (hp 300, MaxHp 100, AllMaxHp 300),
            // numLan is 4 with rat 0, so 3 is shown.
            hpLanNums.setNumber(numLan - (allrat == 100 && rat == 0 ? 1 : 0));
        }
        

        if (numLan == 1)
        {
            hpBottom.fillAmount = 1f * rat / 100;
            hpTop.gameObject.SetActive(false);
        }
        else
        {
            hpTop.gameObject.SetActive(true);
            hpTop.fillAmount = 1f * rat / 100;
            hpBottom.fillAmount = 1;
            hpTop.sprite = getHpSprite(numLan);
            hpBottom.sprite = getHpSprite(numLan - 1);
        }
    }

    /// <summary>
    /// 获取图片
    /// </summary>
    /// <param name="nums"></param>
    /// <returns></returns>
    Sprite getHpSprite(int nums)
    {
        nums = nums - 1;
        // Layers 1 to 4 use indices 0 to 3, and later layers cycle through 3 to 5. Layer 5 gives
        // 4%3+3 = 4, layer 6 gives 5, and layer 7 gives 3.
        return hpImgs[nums > 3 ? nums % 3 + 3 : nums];
    }
}
