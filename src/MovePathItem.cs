/*
 * Stores per-point options for a movement path: a pause, speed or acceleration changes, an
 * animation state switch, a special dialog flag and path tracking. The KV attributes show each
 * dependent field only when its bool toggle is true or its enum has the matching value.
 * ChangeAnimaType groups the normal-enemy and boss states.
 */
using UnityEngine;

#region 飞机的动画变化
[System.Serializable]
public class ChangeAnimaType
{
    public FlyEnemyState nomalEnemyST;
    public BossFlyState bossFlyST;
}
#endregion

public class PathPointItem:MonoBehaviour
{
    #region 停顿

    public StopTimeType stopTimeT;

    /// <summary>
    /// Visible only when stopTimeT is Stop_Time.
    /// </summary>
    [KV.VisibilityWithEnum("stopTimeT", true, (int)StopTimeType.Stop_Time)]
    public float StopTime;
    #endregion

    #region 改变速度

    public bool BeChangeSpeed;

    [KV.VisibilityWithBool("BeChangeSpeed", true)]
    public float Speed;
    public bool BeASpeed;

    [KV.VisibilityWithBool("BeASpeed", true)]
    public float ASpeed;

    /// <summary>
    /// The acceleration duration shares the BeASpeed toggle with ASpeed, so both appear together.
    /// </summary>
    [KV.VisibilityWithBool("BeASpeed", true)]
    public float ASpeedTime;


    #endregion

    #region 改变飞机状态

    public bool BeChangeAni;

    [KV.VisibilityWithBool("BeChangeAni", true)]
    public ChangeAnimaType changeAnimaType;

    /// <summary>
    /// Defaults to 1 until it is set.
    /// </summary>
    [KV.VisibilityWithBool("BeChangeAni", true)]
    public float animaTime=1;
    #endregion

    public bool BeSpecialDialogAni;

    #region 追踪起点
    public bool BeTracker;

    [KV.VisibilityWithBool("BeTracker", true)]
    public MovePathInformation pathTracker;
    #endregion
}
