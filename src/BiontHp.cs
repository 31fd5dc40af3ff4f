/*
 * Draws a health bar that follows a Biont on screen. Each frame it projects a point above the
 * target through the main camera into the UI camera's space. It sets the fill from curHp/maxHp and
 * swaps to a flashing image once the ratio reaches the warning threshold. setFatherTF binds the
 * target and resets the bar. A trailing image (HpMutipleIma) drains toward the current fill in
 * timed steps, showing recent damage.
 */
using UnityEngine;
using UnityEngine.UI;

public class BiontHp : MonoBehaviour
{
    /// <summary>
    /// Seconds to wait between drain steps of the trailing image.
    /// </summary>
    public float MutipleIntervalTm = 0.05f;
    public Transform HpShowTF;
    public Transform Hp;
    public Sprite[] HpSprite;
    public Image HpIma;
    public Image HpMutipleIma;
    public Image FlashIma;

    private Transform WorldBiontTF;
    private Biont WorldBiont;
    private float Heigh;
    private int MaxHp;
    private float tempFillAmount;
    float HpMutipleFillAmount;
    float tempMutipleIntervalTm;
    float warningNum;
    bool isWarning;
    bool isStarted = false;
    void Start()
    {
        isStarted = true;
        SetInit();
    }

    void OnEnable()
    {
        // Start has not run on the first enable, so only later re-enables repeat SetInit here.
        if (isStarted)
        {
            SetInit();
        }
        HpShowTF.gameObject.SetActive(true);
        Hp.gameObject.SetActive(true);
    }

    void SetInit()
    {
        // Falls back to this object's own transform only when no target transform is bound yet.
        if (WorldBiontTF == null)
        {
            WorldBiontTF = transform;
        }
    }

    public void setFatherTF(Biont biont, float heigh, int maxHp,float warning)
    {
        isWarning = false;
        WorldBiont = biont;
        WorldBiontTF = biont.myTF;
        Heigh = heigh;
        MaxHp = maxHp;
        HpIma.fillAmount = 1;
        HpMutipleIma.fillAmount = 1;
        HpMutipleFillAmount = 1;
        HpIma.sprite = HpSprite[0];
        warningNum = warning;
        FlashIma.gameObject.SetActive(false);
        HpIma.gameObject.SetActive(true);

    }
    void Update()
    {
        // With no target or main camera the bar disables itself and stays off until re-enabled.
        if (WorldBiontTF == null || Camera.main == null)
        {
            transform.gameObject.SetActive(false);
            return;
        }

        if (UiMgr.self.isNonShowHpTF)
        {
            if (HpShowTF.gameObject.activeSelf)
            {
                HpShowTF.gameObject.SetActive(false);
            }
        }
        else if (!HpShowTF.gameObject.activeSelf)
        {
            HpShowTF.gameObject.SetActive(true);
        }

        Vector3 tempV3 = Vector3.zero;
        // World point raised by Heigh goes to screen pixels via the main camera, then into UI
        // camera world space. z is fixed at 1.
        tempV3 = Camera.main.WorldToScreenPoint(WorldBiontTF.position + new Vector3(0,Heigh,0));
        tempV3 = UiMgr.self.UICamera.ScreenToWorldPoint(tempV3);
        tempV3.z = 1;
        transform.position = tempV3;

        // Reads the Biont's live maxHp, not the MaxHp stored in setFatherTF; e.g. 30/120 gives
        // 0.25.
        tempFillAmount = (float)WorldBiont.curHp / (float)WorldBiont.maxHp;

        // The warning latches: it stays on even if hp rises, until setFatherTF clears isWarning.
        if (!isWarning && tempFillAmount <= warningNum)
        {
            HpIma.sprite = HpSprite[1];
            isWarning = true;
            FlashIma.gameObject.SetActive(true);
            HpIma.gameObject.SetActive(false);
        }

        if (tempFillAmount != HpIma.fillAmount)
        {
            HpIma.fillAmount = tempFillAmount;
        }
        FlashIma.fillAmount = tempFillAmount;
        showHpMutiple();
        // Clamped after showHpMutiple so the flash image keeps a visible sliver near zero hp;
        // HpIma is not clamped.
        if (FlashIma.fillAmount < 0.07f)
        {
            FlashIma.fillAmount = 0.07f;
        }
    }

    void showHpMutiple()
    {
        // After each drain step the trailing image waits MutipleIntervalTm before stepping again.
        if (tempMutipleIntervalTm > 0)
        {
            tempMutipleIntervalTm -= Tool.deltaTime;
            return;
        }
        if (HpIma.fillAmount < HpMutipleIma.fillAmount)
        {
            // Each step removes one frame's deltaTime from the trailing fill, e.g. about 0.017 at
            // 60 fps.
            HpMutipleFillAmount -= Tool.deltaTime;
            HpMutipleIma.fillAmount = HpMutipleFillAmount;
            tempMutipleIntervalTm = MutipleIntervalTm;
        }

    }





}
