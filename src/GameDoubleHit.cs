using UnityEngine;

/// <summary>
/// Forwards hit-animation requests to HitAni, which is hidden each time this panel is enabled.
/// </summary>
public class GameDoubleHit : MonoBehaviour {

    public Transform HitTF;
    public HitAni hitAni;

    // Use this for initialization
    void OnEnable () {
        hitAni.gameObject.SetActive(false);
    }
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void showHitAni(HitAniType aniType)
    {
        hitAni.showHitAni(aniType);
    }
}
