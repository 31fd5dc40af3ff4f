/*
 * Makes a group of buttons single-select. Each selection first resets every entry to its
 * unselected objects, then turns on the selected objects of the matching button.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SelectButton : MonoBehaviour 
{

	[System.Serializable]
	public class S_Button
	{
		public Button btnItem;					//索引
		public List<GameObject> selectObj = new List<GameObject>();			//选择状态
		public List<GameObject> unSelectObj = new List<GameObject>();		//非选状态
	}
	public List<S_Button> buttonList = new List<S_Button>();

	public void SetSelectButton(int index)
	{
		// The index goes straight into the list; an out-of-range index throws
		// ArgumentOutOfRangeException.
		SetSelectButton(buttonList[index].btnItem.gameObject);
	}

	public void SetSelectButton(GameObject obj)
	{

		// Resetting first clears the previous selection.
		InitButtonList();
		for (int i=0;i< buttonList.Count;i++)
		{
			if (obj == buttonList[i].btnItem.gameObject)
			{
				for (int y=0;y< buttonList[i].selectObj.Count;y++)
				{
					buttonList[i].selectObj[y].SetActive(true);
				}

				for (int z=0;z< buttonList[i].unSelectObj.Count;z++)
				{
					buttonList[i].unSelectObj[z].SetActive(false);
				}
				// Stops at the first match. An object that is not in the list leaves every button
				// unselected.
				break;
			}
		}
	}

	//初始化列表
	void InitButtonList()
	{
		for (int i=0;i< buttonList.Count;i++)
		{
			for (int y=0;y< buttonList[i].selectObj.Count;y++)
			{
				buttonList[i].selectObj[y].SetActive(false);
			}

			for (int z=0;z< buttonList[i].unSelectObj.Count;z++)
			{
				buttonList[i].unSelectObj[z].SetActive(true);
			}
		}
	}
}
