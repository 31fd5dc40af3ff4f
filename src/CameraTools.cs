/*
 * Draws editor gizmos for the camera view rectangle, taken at a depth equal to the x gap between
 * this object and target, in red. It also draws, in yellow, a second rectangle whose edges are
 * pushed out by V4.
 */
using UnityEngine;

public class CameraTools : MonoBehaviour {

    public Camera thisCamera;
    public Transform target;
    /// <summary>
    /// x shifts the top corners on y, y shifts the bottom corners on y, z shifts the left corners
    /// (0 and 2) on z and w shifts the right corners (1 and 3) on z. The defaults widen the box by
    /// 30 up and down, 10 to the left and 30 to the right.
    /// </summary>
    public Vector4 V4 = new Vector4(30f, -30f, -10f, 30f);

    private void OnDrawGizmos()
    {
        Vector3[] pos = Tool.GetCorners(thisCamera, Mathf.Abs(transform.position.x - target.position.x));

        Gizmos.color = new Color(1, 0, 0, 1);
        Gizmos.DrawLine(pos[0], pos[1]);
        Gizmos.DrawLine(pos[1], pos[3]);
        Gizmos.DrawLine(pos[3], pos[2]);
        Gizmos.DrawLine(pos[2], pos[0]);

        Gizmos.color = new Color(1, 1, 0, 1);
        Vector3 point1 = new Vector3(pos[0].x, pos[0].y + V4.x, pos[0].z + V4.z);
        Vector3 point2 = new Vector3(pos[1].x, pos[1].y + V4.x, pos[1].z + V4.w);
        Vector3 point3 = new Vector3(pos[2].x, pos[2].y + V4.y, pos[2].z + V4.z);
        Vector3 point4 = new Vector3(pos[3].x, pos[3].y + V4.y, pos[3].z + V4.w);
        Gizmos.DrawLine(point1, point2);
        Gizmos.DrawLine(point2, point4);
        Gizmos.DrawLine(point4, point3);
        Gizmos.DrawLine(point3, point1);
    }
}
