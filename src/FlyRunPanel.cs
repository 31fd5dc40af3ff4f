/*
 * Drives two one-shot overlays for the flying stage: a start banner and a boss warning. The Set
 * methods switch them on. Update switches each one off once its Animator's base-layer state has
 * played through once. Both start hidden on enable.
 */
using UnityEngine;

public class FlyRunPanel : MonoBehaviour {

    public GameObject flyStart;
    public Animator flyStartAni;

    public GameObject flyBossComeWarn;
    public Animator flyBossComeWarnAni;

    // Use this for initialization
    void OnEnable () {
        flyStart.SetActive(false);
        flyBossComeWarn.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        if (flyStart && flyStart.activeSelf && flyStartAni)
        {
            AnimatorStateInfo aniinfo = flyStartAni.GetCurrentAnimatorStateInfo(0);
            // normalizedTime reaches 1 at the end of the first pass of the current state's clip.
            if (aniinfo.normalizedTime >= 1.0f)
            {
                flyStart.SetActive(false);
            }
        }

        if (flyBossComeWarn && flyBossComeWarn.activeSelf && flyBossComeWarnAni)
        {
            AnimatorStateInfo aniinfo = flyBossComeWarnAni.GetCurrentAnimatorStateInfo(0);
            if (aniinfo.normalizedTime >= 1.0f)
            {
                flyBossComeWarn.SetActive(false);
            }
        }
    }

    public void SetShowFlyStart()
    {
        if (flyStart)
        {
            flyStart.SetActive(true);
        }
    }

    public void SetShowBossComeWarn()
    {
        if (flyBossComeWarn)
        {
            flyBossComeWarn.SetActive(true);
        }

        // The warning sound plays even when no warning object is assigned.
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_SkyBossWarn);
    }
}
