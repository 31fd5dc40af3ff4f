/*
 * On Awake, stores the instance in self and, on Android only, binds a Java SDK class and hands it
 * the current Unity activity through init; Login forwards to that class.
 */
using UnityEngine;

public class AnZhi : MonoBehaviour {
	public static AnZhi self;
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
			Debug.Log ("anzhi Initialize");
			mJavaClass=new AndroidJavaClass("com.dorteza.anzhisdk.AnZhiSDK");
			
			using(AndroidJavaClass UnityJNI=new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
				using(AndroidJavaObject ajoActivty=	UnityJNI.GetStatic<AndroidJavaObject>("currentActivity")){
					mJavaClass.CallStatic("init",ajoActivty);
				}
			}
		}
	}
	public void Login(){
		// Relies on Initialize having run on Android, the only path that assigns mJavaClass.
		mJavaClass.CallStatic("login");
	}
}
