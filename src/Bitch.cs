/*
 * Shrinks the full-screen resolution to a 960x540 design size, widened or heightened to match the
 * screen's aspect ratio. It does this on Start and again each time the app resumes from pause.
 */
using UnityEngine;

public class Bitch : MonoBehaviour {
	

	private int scaleWidth = 0;
	private int scaleHeight = 0;
	void Start () {
		setDesignContentScale ();
	}

	public void setDesignContentScale () {
		if (scaleWidth == 0 && scaleHeight == 0) {
			int screenWidth, screenHeight;
			float targetWidth = 960, targetHeight = 540;
			float designRate, screenRate;
			float scaleRate;
			Resolution r = Screen.currentResolution;
			screenWidth = r.width;
			screenHeight = Screen.currentResolution.height;
			designRate = targetWidth / targetHeight;
			screenRate = (float)screenWidth / (float)screenHeight;
			// Example: a 2560x1080 screen has screenRate 2.37, above 1.78, so the width becomes
			// floor(540*2.37)=1280 and scaleRate is 0.5. A screen no wider than the target keeps
			// its resolution.
			if (designRate < screenRate) {
				targetWidth = Mathf.FloorToInt (targetHeight * screenRate);
			} else if (designRate > screenRate) {
				targetHeight = Mathf.FloorToInt (targetWidth / screenRate);
			}
			scaleRate = targetWidth / screenWidth;
			if (scaleRate < 1) {
				scaleWidth = (int)targetWidth;
				scaleHeight = (int)targetHeight;
			}
		}
		if (scaleWidth > 0 && scaleHeight > 0) {
			
			// This runs on every call, so the width shifts by one each time: an even 960 becomes
			// 961, and a later resume turns 961 back into 960.
			if ((scaleWidth % 2) == 0) {
				scaleWidth = scaleWidth + 1;
			} else {
				scaleWidth = scaleWidth - 1;
			}

			Debug.Log (scaleWidth + "+++++++++++" + scaleHeight);
			Screen.SetResolution (scaleWidth, scaleHeight, true);
		}
	}

	void OnApplicationPause (bool paused) {
		if (paused) {
		} else {
			setDesignContentScale ();
		}
	}
}
