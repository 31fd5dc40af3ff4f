/*
 * On Awake, stores the instance in self and, on Android only, binds a Java SDK API class and calls
 * its init with the current Unity activity; SetLandScape forwards a login orientation flag.
 */
using UnityEngine;

public class SanLiuLing : MonoBehaviour {
	public static SanLiuLing self;
	// Use this for initialization
	void Start () {	
		
	}
	void Awake(){
		self=this;
		Initialize();
	}
	AndroidJavaClass mJavaClass=null;
	public void Initialize(){
		if(Application.platform==RuntimePlatform.Android){
			Debug.Log ("360 Initialize");
			mJavaClass=new AndroidJavaClass("com.dorteza.sdk360.api.SDK360API");
			
			using(AndroidJavaClass UnityJNI=new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject ajoActivty=	UnityJNI.GetStatic<AndroidJavaObject>("currentActivity")){
					mJavaClass.CallStatic("init",ajoActivty);
				}
			}
		}
	}
	
	/// <summary>
	/// Like Initialize's other callers, this needs mJavaClass, which is assigned only when
	/// Initialize ran on Android.
	/// </summary>
	public void SetLandScape()
	{
		//true横屏， false竖屏
		mJavaClass.CallStatic("isLandScapeLogin",true);
	}
}
