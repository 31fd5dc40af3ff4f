/*
 * Runs the boss's gas attack through states SkyGas_01 to SkyGas_03, setting GasI to 1, then 2,
 * then 0 as each stage ends. At the end of the first stage it resets the boss rotation and spawns
 * a gas animation from the object pool. After the looping second stage it deactivates that
 * animation. After the third stage it switches the boss to its escape state, shows the escape
 * effect and may spawn an escape camera at the game camera's position. The spawned gas object is
 * kept in a field between states.
 */
using UnityEngine;

public class Animator_BossFlyGas : StateMachineBehaviour {

    private BossFly boss;

    private bool beGasSound;

    private GameObject gasAni;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        boss = animator.transform.parent.GetComponent<BossFly>();
        // Reset on entry so the gas sound plays once per visit to SkyGas_02.
        if (stateInfo.IsName("SkyGas_02")) {
            beGasSound = false;
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (stateInfo.IsName("SkyGas_02") && !beGasSound) {
			beGasSound = true;
			SoundEffectMgr.self.SetPlayEffectAC(boss.GasAudioClip);
		}

        if (stateInfo.IsName("SkyGas_01")) {
            
            // This branch runs on every update once the clip has finished, so the null check stops
            // a second gas object from being spawned.
            if (stateInfo.normalizedTime >= 1.0f) {
                boss.myTF.eulerAngles = new Vector3(0, 0, 0);
                animator.SetInteger("GasI", 1);
                if(gasAni == null) {
                    gasAni = Data.self.objectPool.SetSpawn(boss.SkyGasAniObj, boss.SkyGasAniPos.position, Quaternion.identity, null, true);
                }
            }
        }
        else if(stateInfo.IsName("SkyGas_02") && stateInfo.normalizedTime >= boss.GasAniLoops) {
            animator.SetInteger("GasI", 2);
            // The object is deactivated and the reference cleared, so the next gas attack spawns a
            // fresh one.
            if (gasAni) {
                gasAni.SetActive(false);
                gasAni = null;
            }
        }
        else if (stateInfo.IsName("SkyGas_03") && stateInfo.normalizedTime >= 1.0f) {
            animator.SetInteger("GasI", 0);
            boss.SetAnimaParam(BossFlyState.T_Escape);
            boss.SetShowEscapeEffect(true);
            // The camera is spawned only when no escape camera animator is stored yet and a camera
            // prefab is assigned.
            if (boss.bossEscapeCameraAni == null && boss.bossEscapeCamera) {
                var tmpObj = Data.self.objectPool.SetSpawn(boss.bossEscapeCamera, FlyShootModel.self.thisCamera.transform.position, Quaternion.identity, null, true);
                boss.bossEscapeCameraAni = tmpObj.GetComponent<Animator>();
                tmpObj.transform.position = FlyShootModel.self.thisCamera.transform.position;
            }
        }
    }
}
