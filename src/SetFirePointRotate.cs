/*
 * Each frame eases the fire point toward the player's auto-attack target. It turns back to
 * straight forward when there is no target, or the target is invincible or outside the camera
 * view.
 */
using UnityEngine;

public class SetFirePointRotate : MonoBehaviour {

    Transform myTF;

    Vector3 TargetPos = new Vector3();
	
    void Awake()
    {
        myTF = transform; 
    }
	void Start () {
	    
	}
	
	void Update () {
        if (Player.self.AutoAttackEnemy == null || Player.self.AutoAttackEnemy.BeInvincible || !CameraMgr.self.IsInCameraView(Player.self.AutoAttackEnemy.myTF.position))
        {
            TargetPos = Vector3.forward;
        }
        else
        {
            TargetPos.x = 0;
            TargetPos.y = Player.self.AutoAttackEnemy.bodyCenterV3.y - myTF.position.y;
            // The absolute z keeps the aim forward, and the zero x limits the turn to pitch.
            TargetPos.z = Mathf.Abs(Player.self.AutoAttackEnemy.bodyCenterV3.z - myTF.position.z);
        }

        myTF.localRotation = Quaternion.Slerp(myTF.localRotation, Quaternion.LookRotation(TargetPos), 10 * Tool.deltaTime);
	}

}
