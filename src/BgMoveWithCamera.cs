using UnityEngine;

public class BgMoveWithCamera : MonoBehaviour
{
    public float bgMoveY;

    float moveY = 0;

    Vector3 initLocalV3;
    void Start()
    {
        initLocalV3 = transform.localPosition;
    }
    void Update()
    {
        bgMove();
    }

    /// <summary>
    /// Shifts the background vertically by the camera's move this frame (moveY) times bgMoveY; it
    /// returns early when there is no camera manager.
    /// </summary>
    void bgMove()
    {
        if (CameraMgr.self == null)
            return;
        moveY = CameraMgr.self.curMoveV3.y;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + moveY * bgMoveY, transform.localPosition.z);
    }
}
