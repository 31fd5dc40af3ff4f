/*
 * Finds the parent Biont in Awake and each frame checks whether its current animator state is
 * named Attack.
 */
using UnityEngine;

public class SetGunTFRotate : MonoBehaviour {
    Biont myBiont;

    void Awake()
    {
        myBiont = GetComponentInParent<Biont>();
    }
	void Start () {
	
	}
	
	void Update () {
	    if(myBiont.curAnimatorStateInfo.IsName("Attack"))
        {

        }
	}

}
