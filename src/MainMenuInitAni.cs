/*
 * Plays the main menu intro once: the background animation, then the logo, then the button groups
 * sliding in. After that it unlocks clicks on PanelMainMenu and sets initAniOver. Update polls
 * UpdateAni only while initAniOver is false, and aniState picks which animator is being watched.
 * Only the first OnEnable plays the sequence; later enables skip straight to the end states.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MainMenuInitAni : MonoBehaviour {
	public PanelMainMenu panelManiMenu;
	public Animator logoAni;
	public Animator backGroundAni;
	AnimatorStateInfo logoStateInfo;
	AnimatorStateInfo backStateInfo;
	public RectTransform btnGroupTopTF;
	public RectTransform btnGroupBottomTF;
	public RectTransform btnBackTF;
	public RectTransform btnStartTF;
	public RectTransform btnControlTF;
	Vector3 posGroupTop;
	Vector3 posGroupBottom;
	Vector3 posBack;
	Vector3 posStart;
	Vector3 posControl;
	/*0：背景旋转；1：LOGO下落；-1：不进行动画(最后会是-1)*/
	int aniState;

	[System.NonSerialized]
	public bool initAniOver = false;

	bool showInitAni=true;

	/// <summary>
	/// Rest positions are stored before anything moves, because InitAni offsets each group and
	/// tweens it back to these values.
	/// </summary>
	void Awake(){
		posGroupTop=new Vector3(btnGroupTopTF.anchoredPosition3D.x,btnGroupTopTF.anchoredPosition3D.y,btnGroupTopTF.anchoredPosition3D.z);
		posGroupBottom=new Vector3(btnGroupBottomTF.anchoredPosition3D.x,btnGroupBottomTF.anchoredPosition3D.y,btnGroupBottomTF.anchoredPosition3D.z);
		posBack=new Vector3(btnBackTF.anchoredPosition3D.x,btnBackTF.anchoredPosition3D.y,btnBackTF.anchoredPosition3D.z);
		posStart=new Vector3(btnStartTF.anchoredPosition3D.x,btnStartTF.anchoredPosition3D.y,btnStartTF.anchoredPosition3D.z);
		posControl=new Vector3(btnControlTF.anchoredPosition3D.x,btnControlTF.anchoredPosition3D.y,btnControlTF.anchoredPosition3D.z);
	}

	void OnEnable(){
		ShowInitAni (showInitAni);
		// Cleared after the first enable so reopening the menu does not replay the intro.
		showInitAni = false;
	}

	void Update () {
		if(!initAniOver){
			UpdateAni();
		}
	}

	public void ShowInitAni(bool show){
		if (!show) {
			initAniOver = true;
			panelManiMenu.canClick=true;
			backGroundAni.SetInteger ("StateI", 1);
			logoAni.SetInteger ("StateI", 1);
			return;
		} else {
			initAniOver = false;
			backGroundAni.gameObject.SetActive(true);
			logoAni.gameObject.SetActive(false);
			btnGroupTopTF.gameObject.SetActive(false);
			btnGroupBottomTF.gameObject.SetActive(false);
			btnBackTF.gameObject.SetActive(false);
			btnStartTF.gameObject.SetActive(false);
			btnControlTF.gameObject.SetActive(false);
			aniState = 0;
		}
	}

	void UpdateAni(){
		switch (aniState) {
		case 0:
			backStateInfo=backGroundAni.GetCurrentAnimatorStateInfo(0);
			// A normalizedTime of 1 or more means the background state has played through once;
			// only then does the logo start.
			if(backStateInfo.IsName("Animals")&&backStateInfo.normalizedTime>=1f){
				aniState=1;
				backGroundAni.SetInteger("StateI",1);
				logoAni.gameObject.SetActive(true);
			}
			break;
		case 1:
			logoStateInfo=logoAni.GetCurrentAnimatorStateInfo(0);
			if(logoStateInfo.IsName("logo")&&logoStateInfo.normalizedTime>=1f){
				// Setting -1 before starting the coroutine keeps later frames, which still run
				// until initAniOver is set, from starting InitAni again.
				aniState=-1;
				logoAni.SetInteger("StateI",1);
				StartCoroutine(InitAni());
			}
			break;
		}
	}
	/// <summary>
	/// 初始化动画
	/// </summary>
	/// <returns>The ani.</returns>
	IEnumerator InitAni(){
		btnGroupTopTF.gameObject.SetActive(true);
		// Each group starts offset, 200 units left or right or 400 down, and slides back to its
		// rest position in 0.3 seconds.
		btnGroupTopTF.anchoredPosition3D=new Vector3(posGroupTop.x-200,posGroupTop.y,posGroupTop.z);
		btnGroupTopTF.DOAnchorPos3D(posGroupTop, 0.3f);

		btnBackTF.gameObject.SetActive(true);
		btnBackTF.anchoredPosition3D=new Vector3(posBack.x+200,posBack.y,posBack.z);
		btnBackTF.DOAnchorPos3D(posBack, 0.3f);

		btnGroupBottomTF.gameObject.SetActive(true);
		btnGroupBottomTF.anchoredPosition3D=new Vector3(posGroupBottom.x-200,posGroupBottom.y,posGroupBottom.z);
		btnGroupBottomTF.DOAnchorPos3D(posGroupBottom, 0.3f);

		btnStartTF.gameObject.SetActive(true);
		btnStartTF.anchoredPosition3D=new Vector3(posStart.x,posStart.y-400,posStart.z);
		btnStartTF.DOAnchorPos3D(posStart, 0.3f);
		
		
		btnControlTF.gameObject.SetActive(true);
		btnControlTF.anchoredPosition3D=new Vector3(posControl.x,posControl.y-400,posControl.z);
		btnControlTF.DOAnchorPos3D(posControl, 0.3f);
		// The 0.5 second wait outlasts the 0.3 second slides, so clicks open only after the
		// buttons are in place.
		yield return new WaitForSeconds(0.5f);

		panelManiMenu.canClick=true;
		initAniOver=true;
	}
}
