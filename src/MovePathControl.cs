/*
 * Holds two movement drivers. BulletMovePath moves a bullet transform each frame: SetStartMove
 * stores parent and target and aims once if needed, and Update accelerates and then translates by
 * path kind. MovePathControl walks an enemy through a list of AddMovePath segments. It spawns each
 * segment's PathController from the path pool and copies that controller's motion onto the enemy
 * every frame. The end callback chains to the next segment, and after the last one the enemy
 * disappears. Point callbacks can hand control to a MoveTracker, change animation or start a
 * dialog animation.
 */
using UnityEngine;

[System.Serializable]
public class BulletMovePath
{

    public BulletPathEnum pathEnum;

    public float moveSpeed;                 //飞行速度
    public float moveAspeed;                //飞行加速度

    [System.NonSerialized]
    public Transform targetTF;
    [System.NonSerialized]
    public Transform parentTF;

    private Vector3 targetPos;


    private float speedTime;
    private float curMoveSpeed;

    private Vector3 lastPos;

    /// <summary>
    /// SetStartMove must run before Update, because SetInit reads parentTF. A null argument keeps
    /// the previously stored transform.
    /// </summary>
    public void SetStartMove(Transform parent, Transform target)
    {
        if (parent)
        {
            parentTF = parent;
        }
        if (target)
        {
            targetTF = target;
            targetPos = targetTF.position;
        }
        SetInit();
    }

    /// <summary>
    /// 初始化速度，方向等信息，在 子弹发射的时候开始执行
    /// </summary>
    private void SetInit()
    {
        curMoveSpeed = moveSpeed;
        speedTime = Time.time;
        lastPos = parentTF.position;

        switch (pathEnum)
        {
            case BulletPathEnum.ShootLine:
                
                break;
            case BulletPathEnum.ShootTrackStart:
                // Aims once at the target position captured in SetStartMove; later frames only
                // translate forward.
                parentTF.LookAt(targetPos);
                break;
            default:
                break;
        }
    }

    public void Update()
    {


        UpdateSpeed();

        switch (pathEnum)
        {
            case BulletPathEnum.ShootLine:
                MoveShootLine();
                break;
            case BulletPathEnum.ShootTrackStart:
                MoveShootTrackStart();
                break;
            case BulletPathEnum.ShootTrackAlways:
                MoveShootTrackAlways();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 如果是加速度路径，则每帧更新路径的速度
    /// </summary>
    private void UpdateSpeed()
    {
        curMoveSpeed += Tool.deltaTime * moveAspeed;
    }

    /// <summary>
    /// 更新路径的转向
    /// </summary>
    private void UpdateRotate(Vector3 nextPos)
    {
        // Pitches the parent by the angle between the last step and world forward, applied as
        // negative x rotation. Vector3.Angle returns 0 to 180. lastPos then advances to the new
        // point.
        var dir = nextPos - lastPos;
        var forward = Vector3.forward;
        var angle = Vector3.Angle(dir, forward);
        parentTF.localEulerAngles = new Vector3(-angle, 0, 0);

        lastPos = new Vector3(nextPos.x, nextPos.y, nextPos.z);
    }

    /// <summary>
    /// 直线路径
    /// </summary>
    private void MoveShootLine()
    {
        parentTF.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);
    }

    /// <summary>
    /// 初始化追踪目标点，
    /// </summary>
    private void MoveShootTrackStart()
    {
        parentTF.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);
    }

    /// <summary>
    /// 总是更新 追踪目标点，
    /// </summary>
    private void MoveShootTrackAlways()
    {
        // targetPos is assigned only in SetStartMove, so this re-aims every frame at that stored
        // point.
        parentTF.LookAt(targetPos);
        parentTF.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);
    }
}





public class MovePathControl : MonoBehaviour
{
    public System.Collections.Generic.List<AddMovePath> movePath;

    [System.NonSerialized]
    public float moveSpeed;

    [System.NonSerialized]
    public Transform myTF;

    private ObjectBase myObjBase;
    private int movePathI;  //当前移动路径

    private GameObject curPathObj;
    private PathController curPathCon;

    private MovePathInformation movePathCon;

    private bool beTargetDead;

    private bool BeHasInCamera;

    /// <summary>
    /// Vector3.zero marks that no path position has been copied yet.
    /// </summary>
    private Vector3 lastPathPos = Vector3.zero;


    void Awake()
    {
        myTF = transform;
        myObjBase = myTF.GetComponent<ObjectBase>();
    }

    void OnEnable()
    {
        // Reset on each pooled reuse, so SetInit starts from the first segment.
        movePathI = 0;
        curPathObj = null;
        curPathCon = null;
        movePathCon = null;
        beTargetDead = false;
        lastPathPos = Vector3.zero;

    }

    void OnDisable()
    {
        // Clearing the tracker and deactivating the path object returns the pooled path, so a
        // reused enemy does not continue an old path.
        movePathCon = null;
        SetPathEnd();
    }

    void Update()
    {
        
        if (beTargetDead) return; //目标死亡则不移动

        if (myObjBase.isDead)
        {
            SetTargetDead();
            return;
        }
        if (curPathObj && curPathCon)
        {
            // On the first frame the enemy snaps so that its collider center sits on the path
            // point, which matches the path's spawn point of position plus
            // capsuleColliderCenterV3. Later frames add only the path's movement since the
            // previous frame, so position changes made elsewhere are kept. A path point exactly at
            // the origin is read as a first frame again.
            if (lastPathPos == Vector3.zero)
            {
                myTF.position = curPathCon.myTF.position - myObjBase.capsuleColliderCenterV3;
            }

            else
            {
                var offset = curPathCon.myTF.position - lastPathPos;
                myTF.position += offset;
            }
            lastPathPos = curPathCon.myTF.position;
            //小怪的跟随 目标的旋转
            if (curPathCon.BeRotationTargetPath)
            {

                myTF.localEulerAngles = curPathCon.myTF.localEulerAngles;
            }
            
            
        }
        else if (movePathCon != null)
        {
            // A tracker or other mover runs only while no path object is active, which is why
            // switching to a tracker first calls SetPathEnd.
            movePathCon.Update();
        }

        //小怪额外的Z轴移动,可以用于基本直线移动，比如 8-3
        if (moveSpeed != 0)
        {
            // moveSpeed comes from the current segment and is added along z on top of path or
            // tracker motion.
            Tool.SetPositionZ(myTF, (myTF.position.z + moveSpeed * Tool.deltaTime));
        }
        
    }


    /// <summary>
    /// Replaces the segment list with a copy of paths and starts the segment at movePathI, which
    /// OnEnable sets to 0. An empty list makes the index lookup throw.
    /// </summary>
    public void SetInit(System.Collections.Generic.List<AddMovePath> paths)
    {
        movePath.Clear();
        for (int i = 0; i < paths.Count;i ++)
        {
            movePath.Add(paths[i]);
        }
        SetPathControl();
    }


    private void SetPathControl()
    {
        // A segment without a path prefab logs a message and leaves the enemy without path
        // movement.
        if (movePath[movePathI].movePath == null)
        {
            print("小怪路径为空，请检查");
            return;
        }
        curPathObj = Data.self.pathPool.SetSpawn(movePath[movePathI].movePath.gameObject, myTF.position + myObjBase.capsuleColliderCenterV3,
            Quaternion.Euler(movePath[movePathI].startAngle), null);
        curPathCon = curPathObj.GetComponentInChildren<PathController>();
        bool isFlip = false;
        moveSpeed = movePath[movePathI].moveSpeed;

        // Segments that are tangent-oriented or rotate with the path mirror the enemy on z and
        // tell the controller it is flipped.
        if (curPathCon.OrientationMode == eOrientationMode.TANGENT|| movePath[movePathI].BeRotationTargetPath)
        {
            isFlip = true;

            myObjBase.myTF.localScale = new Vector3(1, 1, -1);
        }
        else
        {
            isFlip = false;
            myObjBase.myTF.localScale = new Vector3(1, 1, 1);
        }
        curPathCon.SetTargetParent(myTF, isFlip);
        curPathCon.SetStartPathMove();
        // When a segment finishes, its path object is returned and the index advances. Either the
        // next segment starts, or with 2 segments the second end sees index 2 and calls
        // SetDisappear.
        curPathCon.SetOnEndCallback(() =>
        {
            SetPathEnd();
            movePathI++;
            if (movePathI >= movePath.Count)
            {
                myObjBase.SetDisappear();
            }
            else
            {
                SetPathControl();
            }
        });
        curPathCon.SetOnPointCallBack((pointI) =>
        {
            if (pointI.BeTracker)
            {
                SetPathEnd();
                // The tracker copies speed settings from the point's pathTracker and chases
                // FollowC from the enemy's current side.
                movePathCon = new MoveTracker(pointI.pathTracker);
                ((MoveTracker) movePathCon).SetInit(myTF, FollowC.self.myTF);
            }
            if (pointI.BeChangeAni)
            {
                CheckChangeAnimaPoint(pointI.changeAnimaType, pointI.animaTime);
            }
            if (pointI.BeSpecialDialogAni)
            {
                SpecialEnemy curEnemy = myObjBase.GetComponent<SpecialEnemy>();
                if (curEnemy)
                {
                    curEnemy.SetDialogAni();
                }
            }
        });

    }

    public void SetMovePath(MovePathInformation _path)
    {
        movePathCon = _path;
    }

    /// <summary>
    /// 生成新路径之前，将旧路径清除
    /// </summary>
    public void SetPathEnd()
    {
        if (curPathObj)
        {
            curPathObj.gameObject.SetActive(false);
            curPathObj = null;
        }
        curPathCon = null;
    }

    /// <summary>
    /// Blocks all further movement until the next OnEnable clears beTargetDead.
    /// </summary>
    public void SetTargetDead()
    {
        SetPathEnd();
        beTargetDead = true;
    }


    public void SetStop(bool stop)
    {
        if (curPathCon)
        {
            curPathCon.SetStop(stop);
        }
    }

    /// <summary>
    /// A SpecialEnemy takes the animation and its duration; a BossFly is checked only when there is
    /// no SpecialEnemy.
    /// </summary>
    private void CheckChangeAnimaPoint(ChangeAnimaType animaType,float animaTime)
    {
        if (animaType == null)
        {
            return;
        }

        SpecialEnemy tempEnemy = myTF.GetComponent<SpecialEnemy>();
        if (tempEnemy != null)
        {
            tempEnemy.SetAnimaParam(animaType.nomalEnemyST);
            tempEnemy.SpecialAnimaTime = animaTime;
        }
        else
        {
            BossFly tempBossFly = myTF.GetComponent<BossFly>();
            if (tempBossFly != null)
            {
                tempBossFly.SetAnimaParam(animaType.bossFlyST);

                // Attack and happy states of a flying boss pause the current path; this method
                // only ever pauses it.
                if (animaType.bossFlyST == BossFlyState.T_Attack1 || animaType.bossFlyST == BossFlyState.T_Attack2 ||
                    animaType.bossFlyST == BossFlyState.T_Happy1 || animaType.bossFlyST == BossFlyState.T_Happy2)
                {
                    SetStop(true);
                }
            }
        }
    }

    public bool BeMoveInScreen()
    {
        return true;
    }
}
