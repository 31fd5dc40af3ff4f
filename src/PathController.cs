using UnityEngine;

/// <summary>
/// 路径控制: sits on a child of a spawned path object and moves its own transform (myTF) through
/// the PathPointItem nodes under that object, in hierarchy order. Each node may change the speed,
/// start an acceleration or hold a stop; the point callback runs on reaching each node and the end
/// callback after the last one. MovePathControl copies myTF's moves onto the object that follows.
/// </summary>
public class PathController : MonoBehaviour
{
    public eOrientationMode OrientationMode = eOrientationMode.NODE;
    public float Speed = 30;                //初速度

    [System.NonSerialized]
    public Transform myTF;

    /// <summary>
    /// The follower also takes myTF's rotation; set from SetTargetParent's isFlip.
    /// </summary>
    [System.NonSerialized]
    public bool BeRotationTargetPath;

    private PathPointItem[] pathPoints = new PathPointItem[0];
    private int pointI;                     //正在前往的节点
    private Vector3 lastPointPos;           //上一个节点的位置
    private Quaternion lastPointRot;        //上一个节点的旋转

    private float curSpeed;
    private float aSpeed;                   //加速度
    private float aSpeedTime;               //剩余加速时间
    private float stopTime;                 //剩余停顿时间

    private bool beMove;
    private bool beStop;

    private OnEndCallback onEndCallback;
    private OnPointCallback onPointCallback;

    void Awake()
    {
        myTF = transform;
    }

    /// <summary>
    /// The target follows myTF by itself (MovePathControl.Update) and is mirrored on z (isFlip) for
    /// tangent or rotating paths; such a target also takes myTF's rotation.
    /// </summary>
    public void SetTargetParent(Transform target, bool isFlip)
    {
        BeRotationTargetPath = isFlip;
    }

    /// <summary>
    /// 从第一个节点开始移动; the first node is reached on the next Update.
    /// </summary>
    public void SetStartPathMove()
    {
        pathPoints = myTF.parent.GetComponentsInChildren<PathPointItem>();
        pointI = 0;
        curSpeed = Speed;
        aSpeedTime = 0;
        stopTime = 0;
        beStop = false;
        beMove = true;
        if (pathPoints.Length > 0)
        {
            myTF.position = pathPoints[0].transform.position;
            myTF.rotation = pathPoints[0].transform.rotation;
        }
        lastPointPos = myTF.position;
        lastPointRot = myTF.rotation;
    }

    public void SetOnEndCallback(OnEndCallback callback)
    {
        onEndCallback = callback;
    }

    public void SetOnPointCallBack(OnPointCallback callback)
    {
        onPointCallback = callback;
    }

    /// <summary>
    /// 暂停/继续移动
    /// </summary>
    public void SetStop(bool stop)
    {
        beStop = stop;
    }

    void Update()
    {
        if (!beMove || beStop)
        {
            return;
        }
        float deltaTime = Time.deltaTime;
        if (stopTime > 0)
        {
            stopTime -= deltaTime;
            return;
        }
        if (aSpeedTime > 0)
        {
            curSpeed += aSpeed * deltaTime;
            aSpeedTime -= deltaTime;
        }

        float moveDis = curSpeed * deltaTime;
        while (pointI < pathPoints.Length)
        {
            Vector3 pointPos = pathPoints[pointI].transform.position;
            float dis = Vector3.Distance(myTF.position, pointPos);
            if (moveDis < dis)
            {
                SetMovePos(Vector3.Lerp(myTF.position, pointPos, moveDis / dis));
                return;
            }
            moveDis -= dis;
            SetMovePos(pointPos);
            SetArrivePoint();
            // The point callback may have stopped this path or given it back to the pool.
            if (!beMove || beStop || stopTime > 0 || !gameObject.activeInHierarchy)
            {
                return;
            }
        }
        SetPathEnd();
    }

    /// <summary>
    /// TANGENT faces along the way moved; NODE turns from the last node's rotation to the next
    /// node's over the stretch between them.
    /// </summary>
    private void SetMovePos(Vector3 pos)
    {
        if (OrientationMode == eOrientationMode.TANGENT)
        {
            if (pos != myTF.position)
            {
                myTF.rotation = Quaternion.LookRotation(pos - myTF.position);
            }
        }
        else
        {
            Transform pointTF = pathPoints[pointI].transform;
            float pathDis = Vector3.Distance(lastPointPos, pointTF.position);
            float t = pathDis > 0 ? 1 - Vector3.Distance(pos, pointTF.position) / pathDis : 1;
            myTF.rotation = Quaternion.Slerp(lastPointRot, pointTF.rotation, t);
        }
        myTF.position = pos;
    }

    /// <summary>
    /// 到达节点: takes the node's speed change, acceleration and stop, then calls the point callback.
    /// </summary>
    private void SetArrivePoint()
    {
        PathPointItem point = pathPoints[pointI];
        if (point.BeChangeSpeed)
        {
            curSpeed = point.Speed;
        }
        if (point.BeASpeed)
        {
            aSpeed = point.ASpeed;
            aSpeedTime = point.ASpeedTime;
        }
        if (point.stopTimeT == StopTimeType.Stop_Time)
        {
            stopTime = point.StopTime;
        }
        else if (point.stopTimeT == StopTimeType.Stop_AniTime)
        {
            stopTime = point.animaTime;
        }
        lastPointPos = point.transform.position;
        lastPointRot = point.transform.rotation;
        pointI++;
        if (onPointCallback != null)
        {
            onPointCallback(point);
        }
    }

    /// <summary>
    /// 路径结束; the end callback may start this path again at once (a pooled path reused).
    /// </summary>
    private void SetPathEnd()
    {
        beMove = false;
        if (onEndCallback != null)
        {
            onEndCallback();
        }
    }
}
