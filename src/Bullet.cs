/*
 * Base class for projectiles, where selfType decides which physics layer they damage: player and
 * follower shots target the Enemy layer, and enemy shots target the Player layer.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public enum SelfType {
        Player,
        Enemy,
        FollowT,
        FollowC
    }
    protected Transform thisTF;
    public SelfType selfType;
    protected int attackTargetLayer;

    /// <summary>
    /// 設置檢測目標Layer MaskD案
    /// </summary>
    protected void SetCheckTargetLayerMask()
    {
        if (selfType == SelfType.Player || selfType == SelfType.FollowT || selfType == SelfType.FollowC)
        {
            attackTargetLayer = LayerMask.NameToLayer("Enemy");
        }
        else if(selfType == SelfType.Enemy)
        {
            attackTargetLayer = LayerMask.NameToLayer("Player");
        }
    }
}
