/*
 * Each frame, sets the skin's first material texture from the parent's x scale: texture2 for -1
 * and texture1 for 1.
 */
using UnityEngine;

public class ChangeTexture : MonoBehaviour {

    public Transform parentTF;
    public Texture texture1;
    public Texture texture2;
    public SkinnedMeshRenderer thisSkin;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (parentTF != null)
        {
            // The comparisons are exact, so a scale such as -0.5 or 2 matches neither branch and
            // the texture stays as it is.
            if (parentTF.localScale.x == -1)
            {
                // Checking first means the texture is assigned only when the facing changes.
                if (thisSkin.materials[0].mainTexture != texture2)
                {
                    thisSkin.materials[0].mainTexture = texture2;
                }
            }
            if (parentTF.localScale.x == 1 )
            {
                if (thisSkin.materials[0].mainTexture != texture1)
                {
                    thisSkin.materials[0].mainTexture = texture1;
                }
            }
        }
		
	}
}
