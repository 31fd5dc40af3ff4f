/*
 * Each frame picks a material scroll speed from the camera's z move: +BgMoveZ when it moves
 * forward, -BgMoveZ otherwise, and zero when the camera or player isn't moving in z. It calls
 * setMove only when the value changes.
 */
using UnityEngine;

public class BgMoveWithPlayer : MonoBehaviour {
    public moveWithType moveType;
    ChangeMaterialOffest changeMaterialOffest;
    public float BgMoveZ;
    public float BgMoveY;
    float moveZ;
    float moveY;
    float oriMZ=0;
    float oriMY=0;
    bool curIsBgMove = true;

    public enum moveWithType
    {
        withPlayer,
        withCamera,
    }

	void Awake()
    {
        changeMaterialOffest = GetComponent<ChangeMaterialOffest>();
    }
    void Update()
    {
        if (Player.self == null)
            return;

        moveZ = CameraMgr.self.curMoveV3.z > 0 ? BgMoveZ : -BgMoveZ;
        if (CameraMgr.self.curMoveV3.z == 0 || Player.self.curMoveV3.z == 0)
        {
            moveZ = 0;
        }

        moveY = 0;
        if (oriMZ != moveZ || oriMY != moveY)
        {
            changeMaterialOffest.setMove(moveZ, moveY);

            oriMZ = moveZ;
            oriMY = moveY;
        }
    }
}
