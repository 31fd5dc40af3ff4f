/*
 * Fills the before-and-after stat comparison for one role, called from PanelUpdate.showDetials.
 * Attack and HP are shown as numbers and as bars, and each bar is the ratio to the last role in
 * the property table at MaxLevel. Fight power comes from RoleCostData. At max level the next-level
 * column is replaced by the max-level marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropertyDetials : MonoBehaviour 
{
	public SortCompent sortCompent;
	public Transform roleNowTF;
	public Image nowAttackFill;
	public Text nowAttackNum;
	public Image nowWearFill;
	public Text nowWearNum;
	public SpriteNumber nowPowerNum;

	public Transform roleNextTF;
	public Image nextAttackFill;
	public Text nextAttackNum;
	public Image nextWearFill;
	public Text nextWearNum;
	public SpriteNumber nextPowerNum;

	//最高等级状态
	public Transform maxLevelTF;


	void OnEnable()
	{
		// Plays a sound each time the component is enabled.
		SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Down);
	}



	public void showDetials(RoleType roleType,int roleI)
	{
        Data.SavePlayer curSavePlayer;
        Data.PlayerProperty[] curPlayerPropertys;
        int curMax;
		if (roleType == RoleType.T_Tank)
		{
            curSavePlayer = Data.self._savePlayers[roleI];
            curPlayerPropertys = Data.self.PlayerPropertys;
            // curMax is the last index of the property table, so the last role at MaxLevel fills a
            // bar completely.
            curMax = Data.MaxPlayer - 1;
		}
		else
		{
            curSavePlayer = Data.self._saveFollowC[roleI];
            curPlayerPropertys = Data.self.FollowCPropertys;
            curMax = Data.MaxFollowC - 1;
		}
        //本角色最高等级
        float maxHp = curPlayerPropertys[curMax].BaseHp + curPlayerPropertys[curMax].HpAddWithLevel * RoleCostData.self.MaxLevel;
        float maxAttack = RoleCostData.self.getRoleAttack(roleType, curMax, RoleCostData.self.MaxLevel);

		//角色排序情况
		sortCompent.showSort(roleType, roleI);

        // A saved level of 0 is shown as level 1.
        int curLv = (int)curSavePlayer.level == 0 ? 1 : (int)curSavePlayer.level;

		//当前量
        float tempNowHp = curPlayerPropertys[roleI].BaseHp + curPlayerPropertys[roleI].HpAddWithLevel * curLv;
		float tempNowAttack = RoleCostData.self.getRoleAttack(roleType, roleI, curLv);


		//当前攻击力
		float floatNowAttackFill = tempNowAttack / maxAttack;

		nowAttackFill.fillAmount = floatNowAttackFill;
		// The int cast truncates, so 49.9 shows as 49.
		nowAttackNum.text = ((int)tempNowAttack).ToString();

		//当前生命值
		float floatNowWearFill = tempNowHp / maxHp;
		nowWearFill.fillAmount = floatNowWearFill;
		nowWearNum.text = ((int)tempNowHp).ToString();

		nowPowerNum.setNumber(RoleCostData.self.getRoleFight(roleType,roleI,curLv));

        int afterLv = curLv + 1;
        //如果已经是最高级
        if (curSavePlayer.level >= RoleCostData.self.MaxLevel)
        {
            afterLv = RoleCostData.self.MaxLevel;
			maxLevelTF.gameObject.SetActive(true);
			roleNextTF.gameObject.SetActive(false);
            return;
        }
        else
        {
			maxLevelTF.gameObject.SetActive(false);
			roleNextTF.gameObject.SetActive(true);

            // The next level is curLv + 1, so a saved level of 0 previews level 2.
            float tempAfterAttack = RoleCostData.self.getRoleAttack(roleType, roleI, afterLv);
            
            
            float floatNextAttackFill = tempAfterAttack / maxAttack;

        	nextAttackFill.fillAmount = floatNextAttackFill;
			nextAttackNum.text = ((int)tempAfterAttack).ToString();

			  //升级后生命值
            float tempAfterHp = curPlayerPropertys[roleI].BaseHp + curPlayerPropertys[roleI].HpAddWithLevel * afterLv;
            // The variable is reused here to hold the HP ratio.
            floatNextAttackFill = tempAfterHp / maxHp;

        	nextWearFill.fillAmount = floatNextAttackFill;
			nextWearNum.text = ((int)tempAfterHp).ToString();

            nextPowerNum.setNumber(RoleCostData.self.getRoleFight(roleType, roleI, afterLv));
        }
	}

	
}
