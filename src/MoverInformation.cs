/*
 * Per-frame movers that drive an enemy transform in place of a spawned path. MovePathInformation
 * holds speed, acceleration and the moved transform, with a no-op Update and an end check that is
 * false by default. MoveTracker turns toward a target until the target passes to its other side,
 * then keeps its last heading. MoveLine flies at a fixed angle by splitting its speed into y and z
 * parts. Each mover's SetInit must run before Update, since SetInit assigns the transform it
 * moves.
 */
using UnityEngine;

[System.Serializable]
public class MovePathInformation
{
    public virtual void Update(){}
    public float moveSpeed = 30;   //初速度
    public float moveASpeed;    //加速度
    public Transform targetParentTF;

    public virtual bool BeCheckMoveEnd()
    {
        return false;
    }
    
}

[System.Serializable]
public class MoveTracker : MovePathInformation
{
    private Transform trackerTargetTF;

    private bool beTargetDead;

    private ObjectBase tarckerObj;

    private bool BeLeft;

    private bool BeLostTracker;
    
    /// <summary>
    /// Copies only speed, acceleration and transform, so the template's float values stay unchanged
    /// as this tracker accelerates.
    /// </summary>
    public MoveTracker(MovePathInformation pathInfo)
    {
        moveSpeed = pathInfo.moveSpeed;
        moveASpeed = pathInfo.moveASpeed;
        targetParentTF = pathInfo.targetParentTF;
    }

    public void SetInit(Transform parentTF,Transform trackerTF)
    {
        targetParentTF = parentTF;
        trackerTargetTF = trackerTF;
        tarckerObj = trackerTargetTF.GetComponent<ObjectBase>();
        Vector3 targeV3 = trackerTargetTF.position;
        // BeLeft records that the target starts at a lower z than the mover.
        if (targeV3.z < targetParentTF.position.z) BeLeft = true;
        BeLostTracker = false;
    }

    public override void Update()
    {
        if (moveASpeed != 0)
        {
            moveSpeed += moveASpeed * Tool.deltaTime;
        }
        var subPos = trackerTargetTF.position - targetParentTF.position;
        
        // Once the target crosses to the other side in z, BeLostTracker latches. The mover then
        // stops turning and continues straight on its last heading.
        if (!BeLostTracker)
        {
            if (BeLeft)
            {
                if (subPos.z > 0)
                {
                    BeLostTracker = true;
                }
            }
            else
            {
                if (subPos.z < 0)
                {
                    BeLostTracker = true;
                }
            }
        }
        if (!BeLostTracker) targetParentTF.LookAt(trackerTargetTF);
        targetParentTF.Translate(Vector3.forward.normalized*moveSpeed*Tool.deltaTime);
        
    }

    public override bool BeCheckMoveEnd()
    {
        // beTargetDead latches, so the check stays true after the tracked object dies.
        if (beTargetDead || tarckerObj.isDead)
        {
            beTargetDead = true;
            return true;
        }
        return false;
    }

}


[System.Serializable]
public class MoveLine : MovePathInformation
{
    public bool BeRotateOnPath;
    public Vector3 startRotate;
    private float moveSpeedY;
    private float moveSpeedZ;

    public MoveLine(MovePathInformation pathInfo)
    {
        moveSpeed = pathInfo.moveSpeed;
        moveASpeed = pathInfo.moveASpeed;
        targetParentTF = pathInfo.targetParentTF;
    }
    public MoveLine(float movespeed, float moveaspeed, float startrotate)
    {
        moveSpeed = movespeed;
        moveASpeed = moveaspeed;
        startRotate = new Vector3(startrotate, 0, 0);
    }

    public void SetInit(Transform parentTF)
    {
        targetParentTF = parentTF;
        // With path rotation, the parent is pitched by the negated start angle and mirrored on z
        // if it is not mirrored already.
        if (BeRotateOnPath)
        {
            targetParentTF.localEulerAngles = new Vector3(-startRotate.x, startRotate.y, startRotate.z);
            Vector3 tempScale = targetParentTF.localScale;
            if (tempScale.z > 0)
            {
                targetParentTF.localScale = new Vector3(targetParentTF.localScale.x, targetParentTF.localScale.y, -targetParentTF.localScale.z);
            }
        }
        // startRotate.x splits the speed into y and z parts using sine and cosine; an angle of 0
        // puts the whole speed on z.
        moveSpeedY = ((moveSpeed*(Mathf.Sin(Tool.GetAngleToRadian(startRotate.x)))));
        moveSpeedZ = ((moveSpeed*(Mathf.Cos(Tool.GetAngleToRadian(startRotate.x)))));


    }

    public override void Update()
    {
        // The components are recomputed only while accelerating; otherwise the values from SetInit
        // are reused.
        if (moveASpeed != 0)
        {
            moveSpeed += moveASpeed * Tool.deltaTime;
            moveSpeedY = ((moveSpeed * (Mathf.Sin(Tool.GetAngleToRadian(startRotate.x)))));
            moveSpeedZ = ((moveSpeed * (Mathf.Cos(Tool.GetAngleToRadian(startRotate.x)))));
        }
        
        Tool.SetPositionY(targetParentTF, targetParentTF.position.y + (moveSpeedY*Tool.deltaTime));
        Tool.SetPositionZ(targetParentTF, targetParentTF.position.z + (moveSpeedZ*Tool.deltaTime));
    }

    public override bool BeCheckMoveEnd()
    {
        return base.BeCheckMoveEnd();
    }
}
