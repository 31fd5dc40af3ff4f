/*
 * Confirmation dialog for buying a tank or plane, opened through the static OpenPanel. OpenPanel
 * fetches the panel from UiMgr on first use and caches it in self until the panel is destroyed.
 * openPanel stores the role type and index, shows the panel and calls showDetials. showDetials
 * chooses between paying with debris and paying the role's configured cost, and fills the prompt
 * text and buttons. Confirming either spends debris and raises the role level directly, or goes
 * through Data.unLockGameRoleBuy. Both success paths end in consumeUnLockBack, which hides the
 * panel and refreshes the matching selection panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏主界面--实现购买坦克或飞机的判断UI效果层
/// </summary>
public class PanelBuyRoleTips : PanelBase
{
    #region 基本接口
    public const string panelName = "PanelBuyRoleTips";
    //单例模式--
    public static PanelBuyRoleTips self;

    public Sprite[] headimg;
    public Image roleHeadImg;
    public Text roleName;
    public Text buyWord;

    public ShowCostBtn btnBuy;
    public ShowCostBtn btnBuy_KS;

    public Button btnBack;
    public Button btnBuyTF;

    public Transform buyCon;
    public Transform buyCon_KS;
    public Transform buyTX;

    private RoleCost roleCost;
    private RoleType roleType;
    private int roleI;

    /// <summary>
    /// Set by showDetials and read by BtnBuy; reset in openPanel so a previous role's debris choice
    /// does not carry over.
    /// </summary>
    bool beBuyUseDebris = false;

    /// <summary>
    /// 判断此UI是否开启
    /// </summary>
    /// <returns></returns>
    public static bool bePanelActive()
    {
        // False before the first open, after destruction when self is null, and while the panel is
        // hidden.
        if (self == null)
        {
            return false;
        }
        if (self.gameObject.activeSelf == false)
        {
            return false;
        }
        return true;
    }

    public static void OpenPanel(RoleType roleType, int roleI)
    {
        if (self == null)
        {
            Transform panelTf = UiMgr.self.GetPanel(panelName);
            self = panelTf.GetComponent<PanelBuyRoleTips>();
        }
        self.openPanel(roleType, roleI);
    }

    /// <summary>
    /// 初始化控件事件绑定中层方法
    /// </summary>
    void Awake()
    {
        //绑定按钮的事件监听层
        AddEventListener(new GameObject[]
                         {
                                btnBack.gameObject,
                                btnBuyTF.gameObject
                         });
        SetControlPhoneBack();
    }
    void OnDestroy()
    {
        self = null;
    }
    #endregion
    private static Action hu;

    /// <summary>
    /// 开启此界面的购买判断
    /// </summary>
    /// <param name="type">类型</param>
    public void openPanel(RoleType type, int roleI)
    {
        beBuyUseDebris = false;

        roleType = type;
        this.roleI = roleI;

        gameObject.SetActive(true);

        showDetials();
    }
    //关闭此UI
    void exitPanel()
    {
        gameObject.SetActive(false);
    }
    //收到UI响应事件分发
    protected override void OnButtonClick(GameObject go)
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_Btn_Back);
        //---退出按钮
        if (go == btnBack.gameObject)
        {
            BtnBack();
        }
        //---买
        else if (go == btnBuyTF.gameObject)
        {
            BtnBuy();
        }
    }
    /// <summary>
    /// 退出按钮
    /// </summary>
    public override void BtnBack()
    {
        exitPanel();
    }
    /// <summary>
    /// 购买--实际购买的过程--方法
    /// </summary>
    public void BtnBuy()
    {
        // Debris path: subtracts costDedirsNum of debrisType and raises the role level by 1, with
        // no payment step.
        if(beBuyUseDebris)
        {
            Data.self.upateGameSaveData(roleCost.debrisType, -roleCost.costDedirsNum);

            Data.self.UpRoleLv(roleType, roleI, 1);

            consumeUnLockBack();

            return;
        }

        // The failure callback is empty, so a failed purchase leaves the panel open and unchanged.
        Data.self.unLockGameRoleBuy(roleType, roleI, () => {
            consumeUnLockBack();
        }, () => {

        });
    }
    /// <summary>
    /// 成功消耗
    /// </summary>
    public void consumeUnLockBack()
    {
        //收回界面
        exitPanel();

        // Any type other than T_Tank refreshes the plane selection panel.
        if (roleType == RoleType.T_Tank)
        {
            //刷新界面
            PanelSelectTank.self.showDetials(false);
        }
        else
        {
            PanelSelectPlane.self.showDetials(false);
        }
    }
    #region 方法
    //刷新购买详情
    void showDetials()
    {
        Constant.T_IitemType iType = Constant.T_IitemType.RMB;
        int num = 0;
        if (roleType == RoleType.T_Tank)
        {
            roleCost = RoleCostData.self.buyTankCost[roleI];
            iType = RoleCostData.self.buyTankCost[roleI].buyRoleCost.costType;
            num = RoleCostData.self.buyTankCost[Data.self.curPlayerI].buyRoleCost.costNum;
            this.roleI = Data.self.curPlayerI;
            roleName.text = Constant.self.tankNamesStr[this.roleI];
            roleHeadImg.sprite = headimg[1];

            // Debris is used only when the role allows it and the held debris reaches the cost: a
            // cost of 30 with 30 held qualifies, 29 held does not.
            if(Data.self.tankDebris[this.roleI] >= roleCost.costDedirsNum && roleCost.beUseDebris)
            {
                beBuyUseDebris = true;
            }
        }
        else
        {
            roleCost = RoleCostData.self.buyPlaneCost[roleI];
            iType = RoleCostData.self.buyPlaneCost[roleI].buyRoleCost.costType;
            num = RoleCostData.self.buyPlaneCost[roleI].buyRoleCost.costNum;
            this.roleI = Data.self.curFollowCI;
            roleName.text = Constant.self.planeNamesStr[this.roleI];
            roleHeadImg.sprite = headimg[0];

            if (Data.self.planeDebris[this.roleI] >= roleCost.costDedirsNum && roleCost.beUseDebris)
            {
                beBuyUseDebris = true;
            }
        }

        // The debris prompt hides both cost button groups and shows buyTX instead.
        if(beBuyUseDebris)
        {
            buyWord.text = "是否花费" + roleCost.costDedirsNum + Constant.self.getObjStr(roleCost.debrisType);

            buyCon.gameObject.SetActive(false);
            buyCon_KS.gameObject.SetActive(false);
            buyTX.gameObject.SetActive(true);
        }
        else
        {
            buyTX.gameObject.SetActive(false);

            // RMB prices come from PaymentData by the cost's SdkId and are cast to int, so 6.0
            // shows as 6. Other currencies show costNum as it is.
            if (iType == Constant.T_IitemType.RMB)
            {
                int id = roleCost.buyRoleCost.SdkId;
                int price = (int)PaymentData.self.DicData[id].Price;
                btnBuy.setShowBtn(iType, price);
                btnBuy_KS.setShowBtn(iType, price);
                buyWord.text = "是否花费" + price.ToString() + Constant.self.getObjStr(iType);
            }
            else
            {
                btnBuy.setShowBtn(iType, num);
                btnBuy_KS.setShowBtn(iType, num);
                buyWord.text = "是否花费" + num.ToString() + Constant.self.getObjStr(iType);
            }
        }
        // The question ending is appended once, after either branch has built the cost part of the
        // prompt.
        buyWord.text += "购买？";
        
    }
    #endregion
}
