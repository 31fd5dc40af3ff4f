/*
 * Drives a red-packet button through a small state machine run from Update. State 0 clears the
 * animator's Open flag and state 1 waits for a click. State 2 tweens the button onto the parent's
 * anchored position and state 3 shows the open particle. State 4 waits for "RedParket_Open" to
 * finish, then resets and opens PanelGiftYSQ. Clicks arrive through EventTriggerListener and reach
 * SetOpen, which acts only in state 1, so taps during the sequence are ignored. OnEnable restarts
 * at state 0 and hides the button entirely under the JudgeChannel channel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 时时红包的类
/// </summary>
public class BtnYSQ : MonoBehaviour
{
    public RectTransform partentTrans;
    public RectTransform trans;

    public Transform background;
    public Transform openParticle;
    public Animator myAnimator;
    public AnimatorStateInfo animatorStateInfo;

    [System.NonSerialized]
    public bool beShowYSQBtn;

    /// <summary>
    /// Step of the open sequence, from 0 to 4; Update reads and advances it.
    /// </summary>
    int state = 0;

    /// <summary>
    /// Keeps SetMove from starting more than one tween while state stays 2; the tween's callback
    /// clears it.
    /// </summary>
    bool moving;


    /// <summary>
    /// Resting anchored position captured in Awake and restored after the open animation ends.
    /// </summary>
    Vector2 initPos;


    void Awake()
    {
        initPos = new Vector2(trans.anchoredPosition.x, trans.anchoredPosition.y);

        EventTriggerListener.Get(this.gameObject).onClick = OnButtonClick;

        beShowYSQBtn = ShowGiftBox.self.beShowGiftYSQBtn();
    }

    void OnEnable()
    {
        state = 0;
        openParticle.gameObject.SetActive(false);
        background.gameObject.SetActive(false);
        if (AldeniaManager.self.JudgeChannel())
        {
            this.gameObject.SetActive(false);
            return;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
        if (state == 0)
        {
            myAnimator.SetBool("Open", false);
            state = 1;
        }
        else if (state == 2)
        {
            // SetMove starts the tween once while in state 2; the tween's completion sets state 3.
            if (!moving)
            {
                moving = true;
                SetMove();
            }
        }
        else if (state == 3)
        {
            openParticle.gameObject.SetActive(true);
            state = 4;
        }
        else if (state == 4)
        {
            animatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);

            // normalizedTime reaches 1 at the end of one play of the clip, so the panel opens only
            // after the full open animation.
            if (animatorStateInfo.IsName("RedParket_Open") && animatorStateInfo.normalizedTime >= 1.0f)
            {
                state = 0;

                openParticle.gameObject.SetActive(false);
                background.gameObject.SetActive(false);
                trans.anchoredPosition = new Vector2(initPos.x, initPos.y);

                PageLog pageLog = new PageLog(PageEnum.Page_Btn, "红包", LogmentPathEnum.Path_YSQ);

                Logment.self.setPageGoto(pageLog);

                PanelGiftYSQ.OpenPanel(false);
            }
        }
    }

    public void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        if (go == gameObject)
        {
            SetOpen();
        }
    }

    public void SetOpen()
    {
        if (state != 1)
        {
            return;
        }

        state = 2;

        if (PanelTeach.bePanelActive() && PanelTeach.self.teachEnum == TeachEnum.Teach_YSQ)
        {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_YSQ);
        }

        background.gameObject.SetActive(true);

        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Open_ReadPacket); 
    }
    private void SetMove()
    {
        // Moves trans onto partentTrans's anchored position over 0.5 seconds. On completion it
        // advances to state 3 and sets the animator's Open flag.
        TweenSettingsExtensions.OnComplete<Tweener>(ShortcutExtensions46.DOAnchorPos(this.trans, new Vector2(partentTrans.anchoredPosition.x, partentTrans.anchoredPosition.y), 0.5f, false), delegate
        {
            moving = false;
            state = 3;
            myAnimator.SetBool("Open", true);
        });
    }
}
