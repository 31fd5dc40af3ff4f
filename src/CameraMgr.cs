/*
 * Implements a side-view follow camera kept in the static self. It holds the target at an offset:
 * savedeepth on x, saveHeigh on y and tempWide on z. In LateUpdate it eases toward that point and
 * stops scrolling at the start and end door z positions. GetCorners works out the four corners of
 * the view at a given depth. Other code uses these for view tests and for the size of the visible
 * area. Camera moves tweened by DOTween, and a fly mode that freezes following, take over from the
 * normal follow.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class CameraMgr : MonoBehaviour
{
    [Serializable]
    public class romArea
    {
        public Transform start;
        public Transform end;
    }

    public static CameraMgr self;
    [NonSerialized]
    public Camera thisCamera;
    [NonSerialized]
    public Transform myTF;
    public Transform doorS;
    public Transform doorE;
    public Transform ShakeScreenCamera;
    public Transform ShakeScreenCamera2;
    public Transform ShakeScreenCamera3;
    public Transform SkillCamera;
    [NonSerialized]
    public Vector3 CurDoorSPos;
    [NonSerialized]
    public Vector3 CurDoorEPos;
    public Transform lookTarget;
    [NonSerialized]
    public Vector3  lastPositonV3;
    [NonSerialized]
    public Vector3 curMoveV3;
    [NonSerialized]
    public float TheCameraZArea;
    [NonSerialized]
    public float TheCameraYArea;
    /// <summary>
    /// Default offsets, restored when SetCameraMove is called with isDeafult true; the save fields
    /// hold the offsets in use.
    /// </summary>
    public float Oriheigh;
    public float Oriwide;
    public float Orideepth;
    float savedeepth;
    float savewide;
    float saveHeigh;
    /// <summary>
    /// The z offset actually applied; it equals savewide unless a door lock has frozen it at the
    /// current gap.
    /// </summary>
    float tempWide;
    public float cameraDampSpeed = 10; 
    [NonSerialized]
    public bool isCanMove=false;
    [NonSerialized]
    public float[] AreaLeftPos=new float[2];

    bool isFindTarget;
    bool isLockScene;
    bool isshack = false;
    bool beFlyModelCamera = false;
    Camera initCamera;
    Vector3 lastPos;
    void Awake()
    {
        self = this;
        myTF = transform;
        thisCamera = GetComponent<Camera>();
        isCanMove = true;
    }

    void Start()
    {
        savewide = Oriwide;
        savedeepth = Orideepth;
        saveHeigh = Oriheigh;
        tempWide = savewide;
        lastPositonV3 = myTF.position;
        SetDoor(true,Vector3.zero,Vector3.zero);
    }
	
	void Update ()
    {
        if (beFlyModelCamera) return;
        // The camera's movement during the last frame, reported as zero while a door lock holds it
        // still.
        curMoveV3 = myTF.position - lastPositonV3;
        if (isLockScene) curMoveV3 = Vector3.zero;
       lastPositonV3 = myTF.position;
      
    }

    void LateUpdate()
    {
        if (beFlyModelCamera) return;
        //在lookTarget为空且Player.self存在时执行。
        if (lookTarget == null)
        {     
            // isFindTarget makes the first binding happen only once; if lookTarget later becomes
            // null, LateUpdate stops at this point every frame.
            if (isFindTarget || Player.self == null)
            {
                return;
            }
            else
            {
                isFindTarget = true;
                lookTarget = Player.self.myTF;
                SetMoveToLookTarget();

                // Width (corner 1 minus corner 0 on z) and height (corner 0 minus corner 2 on y)
                // of the view at the follow depth, computed right after snapping to the target.
                TheCameraZArea = GetCorners(savedeepth)[1].z - GetCorners(savedeepth)[0].z;
                TheCameraYArea = GetCorners(savedeepth)[0].y - GetCorners(savedeepth)[2].y;

            }
    
        }
        if (!isCanMove) return;

        if (lookTarget.position.z > CurDoorSPos.z && lookTarget.position.z < CurDoorEPos.z)
        {
            // The view's left edge has reached the start door, so the camera locks. It stays
            // locked until the camera-to-target z gap is back within savewide.
            if (CurDoorSPos.z - GetCorners(savedeepth)[0].z >= 0)
            {
                tempWide = myTF.position.z - Player.self.myTF.position.z;
                isLockScene = true;
                if (myTF.position.z - lookTarget.position.z <= savewide)
                {
                    tempWide = savewide;
                    isLockScene = false;
                }
            }

            // The view's right edge is within 1 unit of the end door, so the camera locks until
            // the gap grows to savewide again; this check runs after the start-door check and
            // overrides its result.
            if (CurDoorEPos.z - GetCorners(savedeepth)[1].z <= 1)
            {
                tempWide = myTF.position.z - Player.self.myTF.position.z;
                isLockScene = true;
                if (myTF.position.z - lookTarget.position.z >= savewide)
                {
                    tempWide = savewide;
                    isLockScene = false;
                }
            }
        }

        if (!isLockScene && !Data.self.isGameWin)
        {
            // Moves a fraction of the remaining distance each frame: with a damp speed of 10 at 60
            // fps, it covers about 16% of the gap per frame. The camera stops following once the
            // game is won.
            myTF.position = Vector3.Lerp(myTF.position, new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide)
                , cameraDampSpeed * Tool.deltaTime);
        }

    }
    private void SetMoveToLookTarget()
    {
        // Jumps straight to the offset point with no easing; it is used when a target is first
        // bound and when fly mode starts.
        myTF.position = new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide);
    }
    public void SetFollowTarget(Transform targetTF)
    {
        lookTarget = targetTF;
    }
    public void SetDoor(bool isDefault,Vector3 doorSPos,Vector3 doorEPos)
    {
        if (isDefault)
        {
            CurDoorSPos = doorS.position;
            CurDoorEPos = doorE.position;
            if (Data.self.endlessMode)
            {
                // In endless mode the end door is moved to the largest float, so the end-door lock
                // never fires.
                CurDoorEPos.z = float.MaxValue;
            }
        }
        else
        {
            CurDoorSPos = doorSPos;
            CurDoorEPos = doorEPos;
            
        }
        // Each door change resets the z offset and clears any lock, so the new bounds are checked
        // from an unlocked state.
        tempWide = savewide;
        isLockScene = false;
    }
    public bool IsInCameraView(Vector3 pos)
    {
        // Checks z only, with 5 units of slack on each side: if the edges are at 10 and 40, any z
        // from 5 to 45 counts as in view.
        if (pos.z <= GetCorners(savedeepth)[1].z + 5 && pos.z >= GetCorners(savedeepth)[0].z - 5)
        {
            return true;
        }
        return false;
    }
    public bool IsInCameraView2(Vector3 pos)
    {
        // Checks y only, between the top and bottom edges, with no slack.
        if (pos.y <= GetCorners(savedeepth)[0].y && pos.y >= GetCorners(savedeepth)[2].y)
        {
            return true;
        }
        return false;
    }
    public Vector3[] getCornersPos()
    {
        return GetCorners(savedeepth);
    }
    public Vector3[] GetCorners(float distance)
    {
        Vector3[] corners = new Vector3[4]; 

        // Field of view and aspect come from Camera.main, while position and axes come from this
        // transform; the two are taken to be the same camera.
        float halffov = Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad;
        var aspect = Camera.main.aspect; 

        // For example, distance 10 and a 60° FOV give a half-height of 10·tan30° ≈ 5.77 and, at
        // 16:9, a half-width of ≈10.26.
        var height = distance * Mathf.Tan(halffov);
        var width = height * aspect;

        // Corner order is 0 top-left, 1 top-right, 2 bottom-left, 3 bottom-right; other methods
        // depend on these indices.
        corners[0] = myTF.position - myTF.right * width;
        corners[0] += myTF.up * height;
        corners[0] += myTF.forward * distance;

        corners[1] = myTF.position + myTF.right * width;
        corners[1] += myTF.up * height;
        corners[1] += myTF.forward * distance;

        corners[2] = myTF.position - myTF.right * width;
        corners[2] -= myTF.up * height;
        corners[2] += myTF.forward * distance;

        corners[3] = myTF.position + myTF.right * width;
        corners[3] -= myTF.up * height;
        corners[3] += myTF.forward * distance;

        // Every call also stores the bottom y and left-edge z in AreaLeftPos as a side effect.
        AreaLeftPos[0] = corners[2].y;
        AreaLeftPos[1] = corners[0].z;
        return corners;
    }
    public void SetCameraMove(bool isDeafult,float deepth,float heigh,float Twide, float tm)
    {
        // Stops following and, except during the ShowTankCome state, blocks player input until the
        // tween ends.
        isCanMove = false;
        if (Player.self.curStateType != Player.StateEnum.ShowTankCome)
        {
            Player.self.IsDisControl = true;
        }
        if (isDeafult)
        {
            savedeepth = Orideepth;
            saveHeigh = Oriheigh;
            savewide = Oriwide;
        }
        else
        {
            savedeepth = deepth;
            saveHeigh = heigh;
            savewide = Twide;
        }
        tempWide = savewide;
        // The destination is worked out once from the target's position at call time; if the
        // target moves during the tween, LateUpdate catches up after isCanMove is turned back on.
        myTF.DOMove(new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + saveHeigh, lookTarget.position.z + tempWide), tm).OnComplete(()=> 
        {
            // The view area is recomputed because the depth may have changed.
            TheCameraZArea = GetCorners(savedeepth)[1].z - GetCorners(savedeepth)[0].z;
            TheCameraYArea = GetCorners(savedeepth)[0].y - GetCorners(savedeepth)[2].y;
            isCanMove = true;
            if (Player.self.curStateType != Player.StateEnum.ShowTankCome) Player.self.IsDisControl = false;
        });
    }

    public void shakeScreen(ShakeType shakeType)
    {
        switch(shakeType)
        {
            case ShakeType.shakeType1:
                ShakeScreenCamera.gameObject.SetActive(true);
                break;
            case ShakeType.shakeType2:
                print(111);
                ShakeScreenCamera2.gameObject.SetActive(true);
                break;
            case ShakeType.shakeType3:
                ShakeScreenCamera3.gameObject.SetActive(true);
                break;
        }

    }
    /// <summary>
    /// 给玩家一个初始位置，使玩家站在各角落的最左边离我远的地方
    /// </summary>
    public void SetPlayerPos(Transform TF)
    {
        // Puts the target where the current z offset would hold it relative to the camera.
        Tool.SetPositionZ(TF, myTF.position.z - savewide);
    }
    public void SetSkillCamera(bool isShow)
    {

        SkillCamera.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Returns true when the target is within the view along z. The x distance to the target is the
    /// depth and the vertical half-FOV is the half-width. For example, a depth of 20 with a 60° FOV
    /// gives ≈11.5, so distance 1 accepts z within ±12.5 of the camera.
    /// </summary>
    public bool CheckIsOutOfCamera(Transform target,float distance)
    {
        Vector3 cameraPos = thisCamera.transform.position;
        float targetX = Mathf.Abs(cameraPos.x - target.position.x);
        float angle = thisCamera.fieldOfView * 0.5f * Mathf.Deg2Rad;
        float heightpart = targetX * Mathf.Tan(angle);
        if (target.position.z >= thisCamera.transform.position.z - heightpart - distance &&
            target.position.z <= thisCamera.transform.position.z + heightpart + distance)
            return true;
        return false;
    }
	
    public void SetFlyShootModelCamera(Vector3 pos,bool flyModel)
    {
        // While fly mode is on, Update and LateUpdate return early, so the camera stays where it
        // was snapped.
        beFlyModelCamera = flyModel;
        if (flyModel)
        {
            lastPos = new Vector3(myTF.position.x, myTF.position.y, myTF.position.z);
            SetFollowTarget(FollowC.self.myTF);
            SetMoveToLookTarget();
        }
        else
        {
            // Leaving fly mode restores the position saved when it was entered.
            myTF.position = lastPos;
            SetFollowTarget(Player.self.myTF);
        }
    }


}
