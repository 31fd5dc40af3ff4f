/*
 * Holds curve-path movement settings on top of MovePathInformation. A constructor copies speed,
 * acceleration and parent transform from existing info, or takes explicit speed and rotation
 * values. SetInit binds the parent transform and can tilt and mirror it. Update then accelerates
 * the speed once per frame.
 */
using UnityEngine;
using LitJson;
using UnityEngine.SceneManagement;
using System;

[System.Serializable]
public class MoveCurve : MovePathInformation
{
    public bool BeRotateOnPath;
    public float startRotate;
    public float changeRotate;
    public float addRotate;
    /// <summary>
    /// Copies only speed, acceleration and parent transform, so the rotation fields and
    /// BeRotateOnPath keep their default false or zero values.
    /// </summary>
    public MoveCurve(MovePathInformation pathInfo)
    {
        moveSpeed = pathInfo.moveSpeed;
        moveASpeed = pathInfo.moveASpeed;
        targetParentTF = pathInfo.targetParentTF;
    }
    public MoveCurve(float movespeed, float moveaspeed, float startrotate, float changerotate, float addrotate)
    {
        moveSpeed = movespeed;
        moveASpeed = moveaspeed;
        startRotate = startrotate;
        changeRotate = changerotate;
        addRotate = addrotate;
    }
    public void SetInit(Transform parentTF)
    {
        targetParentTF = parentTF;
        if(BeRotateOnPath)
        {
            // Only the X angle changes, to the negated startRotate; Y and Z keep their current
            // values.
            targetParentTF.localEulerAngles= new Vector3(-startRotate, targetParentTF.localEulerAngles.y, targetParentTF.localEulerAngles.z);
            // The positive check means repeated SetInit calls leave Z mirrored rather than
            // flipping it back.
            if(targetParentTF.localScale.z > 0)
            {
                targetParentTF.localScale = new Vector3(targetParentTF.localScale.x, targetParentTF.localScale.y, -targetParentTF.localScale.z);
            }
        }
    }
    public override void Update()
    {
        if (moveASpeed != 0)
        {
            // For example, speed 5, acceleration 2 and deltaTime 0.5 give a new speed of 6.
            moveSpeed += moveASpeed * Tool.deltaTime;
        }
    }
    public override bool BeCheckMoveEnd()
    {
        return base.BeCheckMoveEnd();
    }
}
