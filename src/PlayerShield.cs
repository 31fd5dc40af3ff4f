/*
 * Sets shieldTF's local position, doing nothing when no shield transform is assigned.
 */
using UnityEngine;

public class PlayerShield : MonoBehaviour {
    public Transform shieldTF;

    public void SetShieldPosition(Vector3 pos)
    {
        if (shieldTF)
        {
            shieldTF.localPosition = pos;
        }
    }
}
