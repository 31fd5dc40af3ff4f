/*
 * Holds the serialized data for minion throws and switches the boss's throw sets. BossFly calls
 * SetAttackControl with set 0 or 1 when it enters Attack1 or Attack2 and with -1 for every other
 * state. UpdateControl forwards the boss animator to the active set and hides everything once the
 * boss leaves the attack states.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One thrown minion: its prefab, the delay before the next one, and the paths it is given.
/// </summary>
[System.Serializable]
public class ThrowEnemy
{
    public GameObject nomalEnemy;
    [Tooltip("下个小怪出现时间")]
    public float ThrowNextTime;
    public List<AddMovePath> addMovePaths;
}
[System.Serializable]
public class AttackThrow
{
    public ThrowState throwState;
    /// <summary>
    /// Shown only for ThrowLeft and ThrowRight. One animation loop counts as 1.
    /// </summary>
    [KV.VisibilityWithEnum("throwState", true, new int[] { 2, 3 })]
    [Tooltip("动画播放时间（一次循环为1）")]
    public float ThrowAniTimes;
    /// <summary>
    /// Shown only for ThrowIdle, as a whole number of loops.
    /// </summary>
    [KV.VisibilityWithEnum("throwState", true, new int[] { 4 })]
    [Tooltip("动画播放时间（循环次数）")]
    public int loopTimes =1;
    public ThrowEnemy[] ThrowEnemys;

}
public class BossFly_AttackControl : MonoBehaviour
{
    public BossFly_AttackThrow[] attackThrows;

    int curAttackEnum;
    BossFly bossTarget;
    private void Awake()
    {
        // Expects this component to be on a direct child of the BossFly object.
        bossTarget = transform.parent.GetComponent<BossFly>();

    }
    // Start is called before the first frame update
    void Start()
    {
        bossTarget = transform.parent.GetComponent<BossFly>();

    }

    /// <summary>
    /// Passing -1 turns this object off. Any other value is used as an index, after every set is
    /// hidden, so it must lie within attackThrows.
    /// </summary>
    public void SetAttackControl(int attackEnum)
    {
        if (attackEnum == -1)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        curAttackEnum = attackEnum;
        HideThrow();
        attackThrows[curAttackEnum].gameObject.SetActive(true);
        attackThrows[curAttackEnum].SetStart(bossTarget, this);
    }
    void HideThrow()
    {
        for (int i = 0; i < attackThrows.Length; i++)
        {
            attackThrows[i].gameObject.SetActive(false);
        }
    }
    public void UpdateControl(Animator animator, AnimatorStateInfo stateInfo)
    {
        // Skips the update when the stored index has no set.
        if (curAttackEnum >= attackThrows.Length || attackThrows[curAttackEnum] == null)
            return;
        attackThrows[curAttackEnum].UpdateAnima(animator, stateInfo);
        if (bossTarget.curEnemyState != BossFlyState.T_Attack1 && bossTarget.curEnemyState != BossFlyState.T_Attack2)
        {
            HideThrow();
            gameObject.SetActive(false);
        }
    }
}
