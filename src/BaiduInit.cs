/*
 * On Awake, stores the instance in self and, on Android only, binds a Java SDK API class and calls
 * its init with the current Unity activity and true; Pause forwards a game-pause call to the same
 * class.
 */
using UnityEngine;

public class BaiduInit : MonoBehaviour {
	public static BaiduInit self;
	// Use this for initialization
	void Start ()
	{
	}
	void Awake(){
		self=this;
		Initialize();
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
	AndroidJavaClass mJavaClass=null;
	public void Initialize(){
		if(Application.platform==RuntimePlatform.Android){
			Debug.Log ("Baiduint Initialize");
			mJavaClass=new AndroidJavaClass("com.dorteza.baidusdk.api.BaiDuSDKAPI");
			
			using(AndroidJavaClass UnityJNI=new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject ajoActivty=	UnityJNI.GetStatic<AndroidJavaObject>("currentActivity")){
					mJavaClass.CallStatic("init",ajoActivty,true);
				}
			}
		}
	}
	
	public void Pause()
	{
		// Only works after Initialize ran on Android, since that is the only place mJavaClass is
		// assigned.
		mJavaClass.CallStatic("gamePause");
	}
}
