/*
 * Clears the isplay flag on FollowC's gun animator when called.
 */
using UnityEngine;

public class Gun : MonoBehaviour
{
    void setgun()
    {
        if (FollowC.self)
        {
            FollowC.self.gunani.SetBool("isplay", false);
        }
    }
}
