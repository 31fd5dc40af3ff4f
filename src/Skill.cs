/*
 * Sequences a skill's child objects against the parent Biont's animation progress. Each frame, the
 * next SkillStep is activated once normalizedTime reaches its StartWithAnim, and the current step
 * may hide itself at HideWithAnim. Steps start strictly in array order, at most one per frame. The
 * skill deactivates itself when normalizedTime reaches 1; while the last step is current, all step
 * objects must also be hidden. Disabling hides every step, and isStopByFrozen ends the skill when
 * the Biont is frozen.
 */
using System;
using UnityEngine;

public class Skill : MonoBehaviour
{
    [Serializable]
    public class RangeLoopAnimClass
    {
        public bool isRangeLoop;
        [Range(0f, 1f)]
        public float start;
        [Range(0f, 1f)]
        public float end;
    }

    [Serializable]
    public class SkillStep
    {
        [Range(0f,1f)]
        public float StartWithAnim;
        [Range(0f, 1f)]
        public float HideWithAnim;
        public bool isAutoHide;
        public Transform skillStepTF;
    }
    [Serializable]
    public class ShowEffect
    {
        public Transform targetTF;
        public Transform followTF;
        public Vector3 localOffsetV3;
    }
    protected Biont biont;
    public ShowEffect [] showEffects;
    [NonSerialized]
    public float FireTime;
    public SkillStep [] SkillSteps;
    protected float curFireTime;
    [NonSerialized]
    public float moveSpeed;
    public bool isAutoMove;
    public AnimationCurve SkillAnimSpeed;
    public bool isStopByFrozen;
    private SkillStep CurSkillStep;
    private int CurSkillStepI;
    public bool isAllSonHide;
    void Awake()
    {
        biont = GetComponentInParent<Biont>();
    }

    void OnEnable()
    {

        // Resetting lets a reused skill replay its steps from the first one.
        CurSkillStep = null;
        CurSkillStepI = 0;
    }

    void Update()
    {
        SetCheckAnimState();
        HideSelf();
    }

    void SetCheckAnimState()
    {
        if (isStopByFrozen)
        {
            if (biont.curDebuffType == HurtType.Forzen)
            {
                gameObject.SetActive(false);
            }
        }
        //***********************Check CurStep Hide
        if (CurSkillStep != null)
        {
            if (CurSkillStep.isAutoHide)
            {
                // Only the most recently started step can auto-hide; an earlier step left active
                // stays visible until OnDisable.
                if (biont.curAnimatorStateInfo.normalizedTime >= CurSkillStep.HideWithAnim)
                {
                    CurSkillStep.skillStepTF.gameObject.SetActive(false);
                }
            }
        }
        //***********************Check StartNextStep
        if (CurSkillStepI < SkillSteps.Length)
        {
            // For example, StartWithAnim 0.4 activates the step once the animation is 40% through.
            if (biont.curAnimatorStateInfo.normalizedTime >= SkillSteps[CurSkillStepI].StartWithAnim)
            {
                CurSkillStep = SkillSteps[CurSkillStepI];
                CurSkillStep.skillStepTF.gameObject.SetActive(true);
                CurSkillStepI++;
            }
        }
    }
    /// <summary>
    /// Copies each followed world position, then adds localOffsetV3 in the target's parent space;
    /// entries without followTF are skipped.
    /// </summary>
    public void SetEffectsFollow()
    {
        for (int i = 0; i < showEffects.Length; i++)
        {
            if (showEffects[i].followTF != null)
            {
                showEffects[i].targetTF.position = showEffects[i].followTF.position;
                showEffects[i].targetTF.localPosition += showEffects[i].localOffsetV3;
            }
        }
       
    }
    void HideSelf()
    {
        // isAllSonHide ends true only when no step object is active.
        for (int i = 0; i < SkillSteps.Length; i++)
        {
            if (SkillSteps[i].skillStepTF.gameObject.activeSelf)
            {
                isAllSonHide = false;
                break;
            }
            isAllSonHide = true;
        }
        // While the last step is current, both the animation end and all steps being hidden are
        // needed; otherwise the animation end alone deactivates the skill.
        if (CurSkillStep == SkillSteps[SkillSteps.Length - 1])
        {
            if (isAllSonHide)
            {
                if (biont.curAnimatorStateInfo.normalizedTime >= 1)
                {
                    gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (biont.curAnimatorStateInfo.normalizedTime >= 1)
            {
                gameObject.SetActive(false);
            }
        }
    }

    void OnDisable()
    {
        // Hides every step so the next enable starts with none visible.
        for (int i = 0; i < SkillSteps.Length; i++)
        {
            SkillSteps[i].skillStepTF.gameObject.SetActive(false);
        }
    }

}
