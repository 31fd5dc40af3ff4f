/*
 * An endless-mode reward countdown tip. SetShowTipRewardRole checks the current wave. While
 * follower slot 1 has no level, waves 2, 4, 6 and 8 show 10 minus the wave with sprite 0. Once it
 * does, and player slot 4 has no level, waves 12 to 18 show 20 minus the wave with sprite 1.
 * Update hides the animator object after its current state has played through once.
 */
using UnityEngine;
using DG.Tweening;

public class TipRewardRole : MonoBehaviour
{
    public Animator tipRewardRoleAni;
    public SpriteNumber waveNum;
    public UnityEngine.UI.Image roleIMG;
    public Sprite[] rewardRoleIMG;
    bool beShowAni = false;
    RoleType roleType;
    int roleI;
    void Update()
    {
        // A normalizedTime of 1 or more means one full pass of the state; only the animator child
        // is hidden, not this object.
        if (tipRewardRoleAni.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
        {
            beShowAni = false;
            tipRewardRoleAni.gameObject.SetActive(false);
        }
    }
    public void SetShowTipRewardRole()
    {
        int wavenum = EndLessModeMgr.Instance.waveNum;
        if (Data.self._saveFollowC[1].level <= 0)
        {
            if (wavenum == 2 || wavenum == 4 || wavenum == 6 || wavenum == 8)
            {
                // Example: wave 6 shows 4.
                waveNum.setNumber(10 - wavenum);
                gameObject.SetActive(true);
                tipRewardRoleAni.gameObject.SetActive(true);
                roleIMG.sprite = rewardRoleIMG[0];
                return;
            }
        }
        else if (Data.self._savePlayers[4].level <= 0)
        {
            if (wavenum == 12 || wavenum == 14 || wavenum == 16 || wavenum == 18)
            {
                waveNum.setNumber(20 - wavenum);
                gameObject.SetActive(true);
                tipRewardRoleAni.gameObject.SetActive(true);
                roleIMG.sprite = rewardRoleIMG[1];
            }
        }
    }
}
