/*
 * Looks up the Button on the same GameObject during Awake and registers BtnClick as its click
 * listener.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems; 

public class BtnActivity : MonoBehaviour
{
	/// <summary>
	/// Activity按钮
	/// </summary>
	private Button thisBtn;

	void Awake () 
	{
		thisBtn = GetComponent<Button>();
		thisBtn.onClick.AddListener(BtnClick);
	}

	void Update () 
	{
		
	}

	//响应事件
	void BtnClick()
	{
	}
}
