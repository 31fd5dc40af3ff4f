/*
 * Shows a single price on a button according to cost type. It hides every display, then turns on
 * the one that matches and writes the amount. Each field is null-checked, so a prefab can leave
 * out the displays it does not use. SetCostText shows plain text in place of a price.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowCostBtn : MonoBehaviour 
{
	public Transform costCoinsTF;
	public Text costCoinsNum;

	public Transform costDiamondTF;
	public Text costDiamondNum;

	public Transform costRMBTF;
	public SpriteNumber costRMBNum;

	public Transform costDebrisTF;	
	public Image debrisImg;			
	public Text costDebrisNum;		
	public Text costTX;

	public void setShowBtn(Constant.T_IitemType costtype,int costnum)
	{
		hideBtn();
		// A cost type not listed below leaves every display hidden.
		switch(costtype)
		{
		case Constant.T_IitemType.Coins:	
			if (costCoinsTF != null)
			{
				costCoinsTF.gameObject.SetActive(true);
			}

			if (costCoinsNum != null)
			{
				costCoinsNum.text = costnum.ToString();
			}
			break;
		case Constant.T_IitemType.Diamonds: 
			if (costDiamondTF != null)
			{
				costDiamondTF.gameObject.SetActive(true);
			}

			if (costDiamondNum != null)
			{
				costDiamondNum.text = costnum.ToString();
			}
			break;
		case Constant.T_IitemType.RMB:		
			if (costRMBTF != null)
			{
				costRMBTF.gameObject.SetActive(true);
			}

			if (costRMBNum != null)
			{
				// An RMB price is drawn with SpriteNumber rather than Text.
				costRMBNum.setNumber(costnum);
			}
			break;
		case Constant.T_IitemType.Debris_Role1_3_TTC:		
			if (costDebrisTF != null)
			{
				costDebrisTF.gameObject.SetActive(true);
			}

			if (debrisImg)
			{
				// The four debris cases share one display and differ only in the sprite: Role1
				// types use the tank list and Role2 types the plane list, at index 2 or 3.
				debrisImg.sprite = Constant.self.tankDebrisImg[2];
			}
			if (costDebrisNum)
			{
				costDebrisNum.text = costnum.ToString();
			}
			break;
		case Constant.T_IitemType.Debris_Role1_4_ZDC:		
			if (costDebrisTF != null)
			{
				costDebrisTF.gameObject.SetActive(true);
			}

			if (debrisImg)
			{
				debrisImg.sprite = Constant.self.tankDebrisImg[3];
			}
			if (costDebrisNum)
			{
				costDebrisNum.text = costnum.ToString();
			}
			break;
		case Constant.T_IitemType.Debris_Role2_3_ZCJ:		
			if (costDebrisTF != null)
			{
				costDebrisTF.gameObject.SetActive(true);
			}

			if (debrisImg)
			{
				debrisImg.sprite = Constant.self.planeDebrisImg[2];
			}
			if (costDebrisNum)
			{
				costDebrisNum.text = costnum.ToString();
			}
			break;
		case Constant.T_IitemType.Debris_Role2_4_WLJ:		
			if (costDebrisTF != null)
			{
				costDebrisTF.gameObject.SetActive(true);
			}

			if (debrisImg)
			{
				debrisImg.sprite = Constant.self.planeDebrisImg[3];
			}
			if (costDebrisNum)
			{
				costDebrisNum.text = costnum.ToString();
			}
			break;
		}
	}

	//满级了,购买的功能
	public void SetCostText(string tx)
	{
		// Hides the price displays so only the text shows.
		hideBtn();
		if (costTX)
		{
			costTX.gameObject.SetActive(true);
			costTX.text = tx;
		}
	}

	private void hideBtn()
	{
		if (costCoinsTF != null)
		{
			costCoinsTF.gameObject.SetActive(false);
		}
		
		if (costDiamondTF != null)
		{
			costDiamondTF.gameObject.SetActive(false);
		}
		
		if (costRMBTF != null)
		{
			costRMBTF.gameObject.SetActive(false);
		}
		
		if (costDebrisTF != null)
		{
			costDebrisTF.gameObject.SetActive(false);
		}
		// costTX is also hidden here, so setShowBtn clears text left by SetCostText.
		if (costTX)
		{
			costTX.gameObject.SetActive(false);
		}
	}
}
