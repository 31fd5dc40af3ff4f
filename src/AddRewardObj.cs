/*
 * Serializable drop settings: a reward prefab plus either a fixed count or a random count between
 * a minimum and a maximum.
 */
using UnityEngine;

[System.Serializable]
public class AddRewardObj
{
    public GameObject rewardObj;                    //奖励道具

    public bool BeRewardProbability;                //是否随机数量
    [KV.VisibilityWithBool("BeRewardProbability", true)]
    public int minRewardNum;
    [KV.VisibilityWithBool("BeRewardProbability", true)]
    public int maxRewardNum;
    [KV.VisibilityWithBool("BeRewardProbability", false)]
    public int RewardNum;
}
