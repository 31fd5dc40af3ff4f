/*
 * While enabled, blocks player control and flags the player as in a skill, and OnDisable restores
 * both. It passes Tool.SetCoroutine a callback that deactivates this object, along with
 * SkillContinueTm. It also sets UiMgr.self.isNonShowHpTF for CameraHideTm seconds through
 * SetShowCamera.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class TankSkill : MonoBehaviour {
	
	public float SkillContinueTm;                  //技能持续时间
	public float CameraHideTm;                     //镜头隐藏时间

	public Transform SkillBgTF;      
	
	public Transform SkillCameraTF;  


	void Start () {
		
	}

	void OnEnable () {
		Player.self.IsDisControl = true;
		Player.self.isInSkill = true;

		Tool.SetCoroutine (this, () => {

			gameObject.SetActive(false);

		}, SkillContinueTm);

		StartCoroutine(SetShowCamera());

	}

	IEnumerator SetShowCamera(){

		SetShowSkillEffect(true);
		UiMgr.self.isNonShowHpTF = true;

		yield return new WaitForSeconds(CameraHideTm);

		SetShowSkillEffect(false);
		UiMgr.self.isNonShowHpTF = false;
	}

	void SetShowSkillEffect(bool isShow){
		if(isShow){
			
		}
		else{
				
		}
	}

	void OnDisable () {
		Player.self.IsDisControl = false;
		Player.self.isInSkill = false;
	}
	
	
	void Update () {
		
	}
}
