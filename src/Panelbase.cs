/*
 * Base for panels: AddEventListener sends clicks on the given objects to the overridable
 * OnButtonClick, and SetControlPhoneBack hands BtnBack to a UIMgrControl on the same object, when
 * one exists.
 */
using UnityEngine;
using System;

/// <summary>
/// 界面类型，点击方式，动画
/// </summary>
public class PanelBase : MonoBehaviour {
	[System.NonSerialized]
	public bool canClick;

	protected UIMgrControl uiMgrControl;

	protected void SetControlPhoneBack(){
		if(uiMgrControl==null){
			uiMgrControl=transform.GetComponent<UIMgrControl>();
		}
		if(uiMgrControl){
			uiMgrControl.SetBtnBack(BtnBack);
		}
	}

	/// <summary>
	/// 绑定点击事件
	/// </summary>
	/// <param name="btns">Btns.</param>
	public void AddEventListener(params GameObject[] btns) {
		for (int i = 0; i < btns.Length; ++i) {
			// Assignment replaces any earlier click handler on that object.
			EventTriggerListener.Get(btns[i]).onClick = OnButtonClick;
		}
	}
	protected virtual void OnButtonClick(GameObject go){
	}
	public virtual void BtnBack(){

	}
}
