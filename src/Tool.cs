/*
 * Holds shared helpers used across the game. They cover per-frame time values copied in by
 * ToolUpdate, distance and angle math, single-axis Transform setters and delayed-action
 * coroutines. They also draw waypoint paths as gizmos, straight or as a Catmull-Rom curve, and
 * give approximate checks of whether a Transform is within the main camera's view. The camera
 * checks compare a target's z and y against frustum corners. That matches the screen's horizontal
 * and vertical extent only when the camera looks along the x axis.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Tool
{
    /// <summary>
    /// These time fields change only when ToolUpdate.Update runs. Other scripts may see this
    /// frame's or the previous frame's values, depending on update order.
    /// </summary>
    public static float deltaTime;//该帧消耗时间
    public static float unscaledDeltaTime;//该帧消耗时间
    public static float frameCount;//帧计数器
    public static float time;//从游戏开始到现在所消耗的总时间
    public static float unscaledTime;//不受timeScale影响的time
    public static float timeScale;

    /// <summary>
    /// 计算除转换角度倍数缓存
    /// </summary>
    static float angleToRadianConstant = Mathf.PI / 180f;

    /// <summary>
    /// 计算目标到自己距离，去掉体积
    /// </summary>
    /// <param name="targetV3"></param>
    /// <param name="selfV3"></param>
    /// <param name="targetBodyRadius">(可不填）如不填则只判断自身体积</param>
    /// <param name="selfBodyRadius"></param>
    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3, float targetBodyRadius, float selfBodyRadius)
    {
 
        // Gap between surfaces: the center distance minus both radii. It goes negative on overlap,
        // e.g. centers 3 apart with radii 2 and 2 give -1.
        return       Vector3.Distance(targetV3, selfV3) - targetBodyRadius - selfBodyRadius;
    }


    /// <summary>
    /// 计算目标到自己距离，去掉体积
    /// </summary>
    /// <param name="targetV3"></param>
    /// <param name="selfV3"></param>
    /// <param name="targetBodyRadius"></param>
    public static float GetDistanceDisBody(Vector3 targetV3, Vector3 selfV3, float targetBodyRadius)
    {

        // Only the target's radius is subtracted here, whatever the summary above says.
        return 
             Vector3.Distance(targetV3, selfV3) - targetBodyRadius;
    }

    /// <summary>
    /// The whole vector is rebuilt because Transform.position returns a copy, and setting one
    /// component on it would not compile.
    /// </summary>
    public static void SetPositionX(this Transform t, float newX)
    {
        t.position = new Vector3(newX, t.position.y, t.position.z);
    }

    public static void SetPositionY(this Transform t, float newY)
    {
        t.position = new Vector3(t.position.x, newY, t.position.z);
    }

    public static void SetPositionZ(this Transform t, float newZ)
    {
        t.position = new Vector3(t.position.x, t.position.y, newZ);
    }

    public static void SetLocalPositionX(this Transform t, float newX)
    {
        t.localPosition = new Vector3(newX, t.localPosition.y, t.localPosition.z);
    }

    public static void SetLocalPositionY(this Transform t, float newY)
    {
        t.localPosition = new Vector3(t.localPosition.x, newY, t.localPosition.z);
    }

    public static void SetLocalPositionZ(this Transform t, float newZ)
    {
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, newZ);
    }


    /// <summary>
    /// 协程延迟函数
    /// </summary>
    /// <param name="m"></param>
    /// <param name="action"></param>
    /// <param name="delayTime">(可不填）如不填或<=0，则有无delay成功也会执行action;delay大于0，执				　　　行action</param>
    /// <param name="isIgnoreTimeScale">(可不填）不受时缩影响，默认false</param>
    public static Coroutine SetCoroutine(this MonoBehaviour m, Action action, float delayTime = 0, bool isIgnoreTimeScale = false)
    {
        // The coroutine runs on m, so stopping m's coroutines or destroying m cancels the pending
        // action.
        return m.StartCoroutine(StartDelay(action, delayTime, isIgnoreTimeScale));
    }

    public static Coroutine SetCoroutine(this MonoBehaviour m, IEnumerator iEnumerator)
    {
        return m.StartCoroutine(iEnumerator);
    }

    static IEnumerator StartDelay(Action action, float delayTime, bool isIgnoreTimeScale = false)
    {
        // The unscaled branch polls Tool.unscaledTime, so it depends on ToolUpdate advancing it.
        // It ends on the first frame that reaches the target time.
        if (isIgnoreTimeScale)
        {
            float tempTime = unscaledTime + delayTime;
            while (unscaledTime < tempTime){
            	yield return null;
            }
        }
        else
        {

            // A zero or negative delay still waits one frame, so the action never runs inside the
            // SetCoroutine call itself.
            if (delayTime <= 0)
            {
                yield return null;
            }
            else
            {
                // WaitForSeconds uses scaled time, so with timeScale 0 the action waits until time
                // resumes.
                yield return new WaitForSeconds(delayTime);
            }
        }

        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// 重载函数，简单测试效率用
    /// </summary>
    public static void SetCheckEfficiency(Action action, int Num)
    {
        // realtimeSinceStartup is wall-clock time, so the figure ignores timeScale.
        float starTime = Time.realtimeSinceStartup;

        for (int i = 0; i < Num; i++)
        {
            action();
        }
        Debug.Log("效率检测" + (Time.realtimeSinceStartup - starTime));
    }
    /// <summary>
    /// 重载函数，简单测试效率用
    /// </summary>
    public static void SetCheckEfficiency(Action action)
    {
        float starTime = Time.realtimeSinceStartup;

        for (int i = 0; i < 100000; i++)
        {
            action();
        }
        Debug.Log("效率检测" + (Time.realtimeSinceStartup - starTime));
    }

    /// <summary>
    /// 取随机数
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static int GetAddRandom(int num)
    {
        // Values of 1 or less all return 1. Larger values get 0 to 9 added, since the int Range
        // excludes its maximum, so 5 gives 5 to 14.
        if (num <= 1)
        {
            return 1;
        }
        else
        {
            return num += UnityEngine.Random.Range(0, 10);
        }

    }

    /// <summary>
    /// 角度计算弧度
    /// </summary>
    /// <param name="angle"></param>
    /// <returns></returns>
    public static float GetAngleToRadian(float angle)
    {
        // Multiplies by π/180, so 180 gives π.
        return angle * angleToRadianConstant;

    }

    /// <summary>
    ///  弧度计算角度
    /// </summary>
    /// <param name="radian"></param>
    /// <returns></returns>
    public static float GetRadianToAngle(float radian)
    {
        return radian / angleToRadianConstant;
    }

    /// <summary>
    /// 绘制直线
    /// </summary>
    /// <param name="wayPoints"></param>    
    public static void SetDrawGizmosStraight(Vector3[] wayPoints)
    {
        // Joins consecutive points; with fewer than two points nothing is drawn.
        for (int i = 0; i < wayPoints.Length - 1; i++)
        {
            Gizmos.DrawLine(wayPoints[i], wayPoints[i + 1]);
        }
    }

    /// <summary>
    /// 绘制曲线
    /// </summary>
    /// <param name="waypoints"></param>
    public static void SetDrawGizmosCurved(Vector3[] waypoints)
    {
        // Pads one control point at each end for the Catmull-Rom neighbours: A,B,C becomes
        // B,A,B,C,C. waypoints[1] means at least two waypoints are required.
        Vector3[] gizmoPoints = new Vector3[waypoints.Length + 2];
        waypoints.CopyTo(gizmoPoints, 1);
        gizmoPoints[0] = waypoints[1];
        gizmoPoints[gizmoPoints.Length - 1] = gizmoPoints[gizmoPoints.Length - 2];

        Vector3[] curve;
        // Ten samples per padded point: 5 padded points give 50 segments from 51 samples.
        int SMOOTHNESS = gizmoPoints.Length * 10;

        curve = new Vector3[SMOOTHNESS + 1];
        for (int i = 0; i <= SMOOTHNESS; i++)
        {
            float t = (float)i / (float)SMOOTHNESS;
            Vector3 position = GetPointOnCurve(gizmoPoints, t);
            curve[i] = position;
        }
        Vector3 prevPosition = curve[0];
        for (int i = 1; i < curve.Length; i++)
        {
            Vector3 currPosition = curve[i];
            Gizmos.DrawLine(currPosition, prevPosition);
            prevPosition = currPosition;
        }
    }

    /// <summary>
    /// 绘图所需调用
    /// </summary>
    private static Vector3 GetPointOnCurve(Vector3[] gizmoPoints, float t)
    {
        // Sections equal padded length minus 3, one per original gap. t=0.75 with 2 sections gives
        // 1.5, so section 1 with deltaT 0.5.
        int numSections = gizmoPoints.Length - 3;
        int intPoint = (int)Mathf.Floor(t * numSections);
        int tInt = numSections - 1;
        // Clamps to the last section so t = 1 maps to the end of section numSections-1 with deltaT
        // 1, not past the array.
        if (tInt > intPoint)
        {
            tInt = intPoint;
        }
        float deltaT = t * numSections - tInt;
        Vector3 p0 = gizmoPoints[tInt + 0];
        Vector3 p1 = gizmoPoints[tInt + 1];
        Vector3 p2 = gizmoPoints[tInt + 2];
        Vector3 p3 = gizmoPoints[tInt + 3];

        // Catmull-Rom spline between p1 and p2: deltaT 0 returns p1 and deltaT 1 returns p2, with
        // p0 and p3 shaping the tangents.
        return .5f * ((-p0 + 3f * p1 - 3f * p2 + p3) * (deltaT * deltaT * deltaT) + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (deltaT * deltaT) + (-p0 + p2) * deltaT + 2f * p1);
    }

    /// <summary>
    /// 检查object
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static bool CheckObject(object obj)
    {
        // Only logs an error; the caller must act on the false result.
        if (obj == null)
        {
            Debug.LogError("obj == null,请检查");
            return false;
        }
        return true;
    }

    /// <summary>
    ///  获取相机厦投影渲染四个角坐标
    /// uses the horizontal field of view (FOV) to determine the lenth in X axis from the origin to the frustum plane and then scales the height and width to accommodate the aspect ratio. 
    //  It stores the corners in a vector3 array in the following order:
	//	1. Upper Left
	//	2. Upper Right
	//	3. Lower Left
	//	4. Lower Right 
    /// </summary>    
    /// <param name="thisCamera"></param>
    /// <param name="distance"></param>
    /// <returns></returns>
    public static Vector3[] GetCorners(Camera thisCamera, float distance)
    {        
        // A null camera yields four zero vectors rather than an exception.
        if (thisCamera == null)
        {
            return new Vector3[4];
        }
        Transform cameraTransform = thisCamera.transform;
        Vector3[] cameraCornerVectors = new Vector3[4];

        // Unity's fieldOfView is the vertical angle, so it sets the height and aspect then scales
        // the width.
        float halfFOV = (thisCamera.fieldOfView / 2) * Mathf.Deg2Rad;//视角角度转成pi和的弧度

        float aspect = thisCamera.aspect;//获取相机视野矩形横纵长宽比

        // These are half-extents: fov 60 at distance 10 gives height 10·tan 30° ≈ 5.77, and with
        // aspect 16/9 the width is ≈ 10.26.
        float height = distance * Mathf.Tan(halfFOV);
        float width = height * aspect;



        cameraCornerVectors[0] = cameraTransform.position - (cameraTransform.right * width);//相机朝方以固定向量扩方向扩展坐标，以获得左上角
        cameraCornerVectors[0] += cameraTransform.up * height;//以上方固定向量扩展坐标
        cameraCornerVectors[0] += cameraTransform.forward * distance;//以前方向量扩方向扩展坐标

        cameraCornerVectors[1] = cameraTransform.position + (cameraTransform.right * width);
        cameraCornerVectors[1] += cameraTransform.up * height;
        cameraCornerVectors[1] += cameraTransform.forward * distance;

        cameraCornerVectors[2] = cameraTransform.position - (cameraTransform.right * width);
        cameraCornerVectors[2] -= cameraTransform.up * height;
        cameraCornerVectors[2] += cameraTransform.forward * distance;

        cameraCornerVectors[3] = cameraTransform.position + (cameraTransform.right * width);
        cameraCornerVectors[3] -= cameraTransform.up * height;
        cameraCornerVectors[3] += cameraTransform.forward * distance;

        return cameraCornerVectors;
    }


    /// <summary>
    ///检查是否适配相机,检查障碍出相机，此函数不准确，为近似效果
    /// </summary>
    /// <param name="target"></param>
    /// <param name="distance"></param>
    /// <returns>有超出相机返回false,没有返回true</returns>
    public static bool CheckIsOutOfCamera(Transform target, float distance)
    {
        if (Camera.main == null)
        {
            return true;
        }
        float dis;
        float angle;
        float rad;
        Vector3 mainP = Camera.main.transform.position;
        dis = Mathf.Abs(mainP.x - target.position.x);
        angle = Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad;
        // rad is the half-extent of the view along z at the target's x depth. With dis 20 and fov
        // 60, rad ≈ 11.5, and z must lie within camera z ± (11.5 + distance).
        rad = dis * Mathf.Tan(angle);//取障碍在y轴的变化范围



        //z
        if (target.position.z < Camera.main.transform.position.z - rad - distance) //物体z占在相机z-范围左边，不显示
        {
            return false;
        }
        if (target.position.z > Camera.main.transform.position.z + rad + distance) //物体z占在相机z+范围右边，不显示
        {
            return false;
        }
        return true;

    }

    public static bool CheckInCamera(Transform target, float distance)
    {
        Vector3[] corners;
        // Here distance is the depth of the corner plane in front of the camera, not a margin.
        corners = GetCorners(Camera.main, distance);

        // Valid only when the camera's right points toward +z and up toward +y, so corner 1 has
        // the larger z and y and corner 3 the smaller y.
        if (target.position.z <= corners[1].z && target.position.z >= corners[0].z)//保证在z方向相机左右四个角包围厦
        {
            if (target.position.y <= corners[1].y && target.position.y >= corners[3].y)//保证在y方向相机上下四个角包围厦
            {
                return true;
            }
        }
        return false;
    }


    public static bool CheckInCamera(Transform target,float disCamera,float range)
    {
        Vector3[] corners;
        corners = GetCorners(Camera.main, disCamera);

        // range widens the box equally on all four sides.
        if (target.position.z <= corners[1].z + range && target.position.z >= corners[0].z - range)//保证在z方向相机左右四个角包围厦
        {
            if (target.position.y <= corners[1].y + range && target.position.y >= corners[3].y - range)//保证在y方向相机上下四个角包围厦
            {
                return true;
            }
        }
        return false;
    }

    public static bool CheckInCameraRect(Transform target, float disCamera)
    {
        Vector3[] corners;
        corners = GetCorners(Camera.main, disCamera);

        // Each ObjOutCameraRectV4 component is added to one edge: x to top y, y to bottom y, z to
        // min z, w to max z. So positive y and z move the lower edges inward.
        if (target.position.z <= corners[1].z + Data.self.ObjOutCameraRectV4.w && target.position.z >= corners[0].z + Data.self.ObjOutCameraRectV4.z)//保证在z方向相机左右四个角包围厦
        {
            if (target.position.y <= corners[1].y + Data.self.ObjOutCameraRectV4.x && target.position.y >= corners[3].y + Data.self.ObjOutCameraRectV4.y)//保证在y方向相机上下四个角包围厦
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取屏幕比例
    /// </summary>
    /// <returns></returns>
    public static float GetScreen()
    {
        // Float division, so 1920 by 1080 gives about 1.78 instead of the integer 1.
        float x = Screen.width;
        float y = Screen.height;
        return x / y;

    }


}

/// <summary>
/// Needs to sit on an active object for Tool's time fields to advance; it copies Unity's Time
/// values each frame.
/// </summary>
public class ToolUpdate : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        Tool.deltaTime = Time.deltaTime;
        Tool.unscaledDeltaTime = Time.unscaledDeltaTime;
        // frameCount is stored in a float, which holds consecutive integers exactly only up to
        // 2^24.
        Tool.frameCount = Time.frameCount;
        Tool.time = Time.time;
        Tool.unscaledTime = Time.unscaledTime;
        Tool.timeScale = Time.timeScale;
    }
}
