/*
 * Returns the FollowC companion to its Stand state when it exists and fly mode is off.
 */
using UnityEngine;

public class Esetstate : MonoBehaviour
{
    private void setstate()
    {
        if (FollowC.self && !Data.self.beFlyModel)
        {
            FollowC.self.EtoSetState(FollowC.StateEnum.Stand);
        }
    }
}
