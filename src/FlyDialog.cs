/*
 * Shows a speech bubble that follows a SpecialEnemy on screen. SetDialog picks the text and
 * background textures from the dialog type and binds the enemy. Each frame, Update projects the
 * enemy's dialog anchor through the main camera into the UI camera's space. The bubble deactivates
 * itself when the enemy is gone, dead or inactive, or when the animator's current state has played
 * through.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FlyDialog : MonoBehaviour
{
    public RawImage dialogTX;

    public RawImage dialogBG;

    public Animator dialogAni;

    public Texture[] dialogTexts;

    public Texture[] dialogBacks;

    Transform myTF;

    RawImage dialogImg;

    SpecialEnemy parentBiont;

    /// <summary>
    /// 飞机类型
    /// </summary>
    [System.Serializable]
    public enum FlyDialogType
    {
        KBW = 0,
        KLK = 1,
        LD = 2,
        LRP = 3,
        CYB = 4,
        DDX = 5,
    }

    void Awake()
    {
        myTF = transform;
    }

    void OnEnanble()
    {

    }

    void OnDisable()
    {
        parentBiont = null;
    }

    public void SetDialog(FlyDialogType type, SpecialEnemy biont)
    {      
        // The enum value indexes dialogTexts directly, so the array needs an entry per type.
        // Backgrounds are slot 0 for KBW and KLK, slot 1 for LD and CYB, and slot 2 for LRP and
        // DDX.
        dialogTX.texture = dialogTexts[(int)type];
        if (type == FlyDialogType.KBW || type == FlyDialogType.KLK)
        {
            dialogBG.texture = dialogBacks[0];
        }
        else if (type == FlyDialogType.LD || type == FlyDialogType.CYB)
        {
            dialogBG.texture = dialogBacks[1];
        }
        else
        {
            dialogBG.texture = dialogBacks[2];
        }
        parentBiont = biont;
    }

    void Update()
    {
        if (parentBiont == null || parentBiont.isDead || !parentBiont.gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            return;
        }

        // Falls back to bodyCenterV3 when the enemy has no DialogPosTF.
        Vector3 pos2D = Camera.main.WorldToScreenPoint(parentBiont.DialogPosTF != null ? parentBiont.DialogPosTF.position : parentBiont.bodyCenterV3);
        pos2D = UiMgr.self.UICamera.ScreenToWorldPoint(pos2D);
        pos2D.z = 1f;
        myTF.position = pos2D;

        if (dialogAni.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1 || parentBiont.isDead)
        {
            gameObject.SetActive(false);
        }
    }
}
