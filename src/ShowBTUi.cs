/*
 * On enable, picks which groups of transforms to show from AldeniaManager's flags and this
 * component's two bools. Every group is hidden first. In small-gift mode the SmallBtUI value picks
 * one group. Otherwise ShowBtUI and beGetBWC choose between YG and KS and switch the BWC groups.
 */
using UnityEngine;

public class ShowBTUi : MonoBehaviour 
{
	public bool beGiftBox;	//是不是购买宝箱礼包
	public bool beSmallGift;//是不是购买小礼包弹窗
	public Transform[]  YG_UITF;
	public Transform[]  KS_UITF;
	public Transform[]  YL_UITF;
	public Transform[]  UITF_GET_BWC_Nomal;
	public Transform[]  UITF_GET_BWC;
	
	/// <summary>
	/// 关闭界面打开UI界面
	/// </summary>
	void OnEnable()
	{

		HideTransform();
		if (beSmallGift)
		{
            // SmallBtUI 2 shows YL, 1 shows KS and any other value shows YG; the BWC groups stay
            // hidden in this mode.
            if(AldeniaManager.self.SmallBtUI == 2)
            {
                for (int i = 0; i < YL_UITF.Length; i++)
                {
                    YL_UITF[i].gameObject.SetActive(true);
                }
            }else if(AldeniaManager.self.SmallBtUI == 1)
            {
                for(int i = 0; i < KS_UITF.Length; i++)
                {
                    KS_UITF[i].gameObject.SetActive(true);
                }
            }
            else
            {
                //只有小礼包，礼包&角色礼包弹窗UI
                for (int i = 0; i < YG_UITF.Length; i++)
                {
                    YG_UITF[i].gameObject.SetActive(true);
                }
            }
		}
		else
		{
			//大UI界面
			if (AldeniaManager.self.ShowBtUI == false ||(beGiftBox == true&&AldeniaManager.self.beGetBWC == true))
			{
				//为其他渠道切布局效果
				for (int i = 0; i < YG_UITF.Length; i++)
				{
					YG_UITF[i].gameObject.SetActive(true);
				}
			}
			else
			{
				for (int i = 0; i < KS_UITF.Length; i++)
				{
					KS_UITF[i].gameObject.SetActive(true);
				}
			}
			if (AldeniaManager.self.beGetBWC == true)
			{
				for (int i = 0; i < UITF_GET_BWC.Length; i++)
				{
					UITF_GET_BWC[i].gameObject.SetActive(true);
				}

				for (int i = 0; i < UITF_GET_BWC_Nomal.Length; i++)
				{
					UITF_GET_BWC_Nomal[i].gameObject.SetActive(false);
				}
			}
			else
			{
				// A gift box with beGetBWC false leaves both BWC groups hidden from HideTransform.
				if (beGiftBox == false)
				{
					for (int i = 0; i < UITF_GET_BWC.Length; i++)
					{
						UITF_GET_BWC[i].gameObject.SetActive(false);
					}

					for (int i = 0; i < UITF_GET_BWC_Nomal.Length; i++)
					{
						UITF_GET_BWC_Nomal[i].gameObject.SetActive(true);
					}
				}

			}
		}
	}

	void HideTransform()
	{
		// Hides all five groups so each enable starts from the same state.
		for (int i=0;i<YG_UITF.Length;i++)
		{
			YG_UITF[i].gameObject.SetActive(false);
		}

		for (int i=0;i<KS_UITF.Length;i++)
		{
			KS_UITF[i].gameObject.SetActive(false);
		}
		for (int i=0;i<YL_UITF.Length;i++)
		{
			YL_UITF[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < UITF_GET_BWC.Length; i++)
		{
			UITF_GET_BWC[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < UITF_GET_BWC_Nomal.Length; i++)
		{
			UITF_GET_BWC_Nomal[i].gameObject.SetActive(false);
		}
	}
}
