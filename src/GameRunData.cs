/*
 * Holds the flying-camera offset tuning values and exposes the latest instance through the static
 * self.
 */
using UnityEngine;

public class GameRunData : MonoBehaviour
{
    public float FlyCameraOffestY = 5;
    public float FlyCameraOffestMoveSpeed = 1;
    public float FlyCameraOffestMoveASpeed = 1;

    public static GameRunData self;
    private void Awake()
    {
        self = this;
    }
}
