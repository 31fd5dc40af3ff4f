/*
 * On enable, it shows element 0 while FollowC exists and is not dead, and element 1 otherwise; on
 * disable, it hides all elements, so the array needs at least two entries.
 */
using UnityEngine;

public class BossSetSkyOrGroundAttack : MonoBehaviour {

    public Transform[] SkyOrGroundAttack;

    private void OnEnable()
    {
        if (FollowC.self && !FollowC.self.isDead) SkyOrGroundAttack[0].gameObject.SetActive(true);
        else SkyOrGroundAttack[1].gameObject.SetActive(true);
    }
    private void OnDisable()
    {
        for(int i = 0; i < SkyOrGroundAttack.Length; i++)
        {
            SkyOrGroundAttack[i].gameObject.SetActive(false);
        }
    }
}
