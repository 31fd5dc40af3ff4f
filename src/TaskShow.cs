/*
 * Coordinates the in-level task effects. On enable it hides every child effect. It then starts the
 * target banner for endless mode or the chapter, forwards wave tips, and schedules the endless
 * wave banner. On a win it plays the right animation, and the animation's callback opens the
 * treasure panel or runs the chapter-end panel chain.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TaskShow : MonoBehaviour {
	public TaskStart taskStart;
	public TaskTip taskTip;
	public GameWinAni winAni;//胜利动画
	public CardControlEffect cardControlEffect;
	public TaskEndLessWave taskEndLessWave;
    public GameObject taskEndLessStart;
	public TipRewardRole tipRewardRole;
	public GameWinAni endLessWinAni;
	public Sprite[] resuceBossImg;
	void OnEnable(){
		winAni.gameObject.SetActive (false);
		taskStart.gameObject.SetActive (false);
		taskTip.gameObject.SetActive (false);
		cardControlEffect.gameObject.SetActive (false);
		// These references are checked before use, unlike the four above.
		if(taskEndLessWave)taskEndLessWave.gameObject.SetActive (false);
		if(taskEndLessStart)taskEndLessStart.SetActive (false);
		if(tipRewardRole)tipRewardRole.gameObject.SetActive (false);
		if (endLessWinAni)endLessWinAni.gameObject.SetActive (false);
	}
	//关卡开始显示任务动效
	public void setStartTask(){
        if(Data.self.endlessMode)
        {
			//播放target动画音效
			SoundEffectMgr.self.SetPlayEffectAC (SoundEffectMgr.self.E_TargetApp);

            taskEndLessStart.SetActive(true);
            return;
        }
		ChapterMgr.ChapterContrl curChapter = ChapterMgr.self.chaptersCtrl [Data.self.selectChapterI];
		taskStart.ShowTaskStart (curChapter);
	}
	//显示动物波的类型
	public void showAnimalWavesNear(int wavenums,int maxwave){
		taskTip.showTaskTip (wavenums,maxwave);
	}
	//显示无尽模式站数提示
	public void SetEndLessWaveStart(int num){
		// Wave 1's banner waits 6.5 seconds; later waves get no extra delay.
		StartCoroutine (ShowEndLessWave (num==1?6.5f:0,num));
	}
	IEnumerator ShowEndLessWave(float delay,int num){

		yield return new WaitForSeconds (delay);
		taskEndLessWave.SetShowEndLessWave (num);
	}
	//显示任务完成动效
	public void showGameWinAni(){
        if (Data.self.endlessMode)
        {
			// In endless mode the treasure panel opens only after the win animation finishes.
			endLessWinAni.showWinAni (delegate() {
				PanelEndLessGetTreasure.OpenPanel();
			});
        }else
        winAni.showWinAni(() =>
		                  {
			// If the game panel has closed by the time the animation ends, nothing opens.
			if(!GamePanel.bePanelActive())return;
			// Early returns let at most one panel open, in this order: gift activation, the offers
			// for chapters 0, 2 and 4, the story dialog, then the success panel. Each offer logs a
			// page change before it opens.
			if (Data.self.selectChapterI == 0 &&
				AldeniaManager.self.LimitPass == true &&					
				Data.self.savePassChapterI + 1 <= 1 &&
				!Payment.beBillingUsers)
			{
				PanelGiftJiHuo.OpenPanel(true,true);
				return;
			}
			if(Data.self.selectChapterI == 0){
				if(ShowGiftBox.self.beShowTryRoleBuy() || InitSet.self.popUpPayment){
					if(!PanelGiftRole1CJ.CheckBuy()){
						PageLog pl = new PageLog(PageEnum.Page_Change, LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_CJHT), LogmentPathEnum.Path_CJHT);
						Logment.self.setPageGoto(pl);
						//打开超级坦克界面
						PanelGiftRole1CJ.OpenPanel(true);
						return;
					}
				}
			}
			if(Data.self.selectChapterI == 2){
				if(ShowGiftBox.self.beShowTryRoleBuy() || InitSet.self.popUpPayment){
					if((int)Data.self._savePlayers[5].level < 1 && !Data.self.saveVip3){
						PageLog pl = new PageLog(PageEnum.Page_Change, LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_Vip3), LogmentPathEnum.Path_Vip3);
						Logment.self.setPageGoto(pl);
						//打开超级战士界面
						PanelVip_ZhiZun.OpenPanel(true);
						return;
					}
				}
			}
			if(Data.self.selectChapterI == 4)
			{
				if(ShowGiftBox.self.beShowTryRoleBuy() || InitSet.self.popUpPayment){
					if(!PanelGiftRole2WD.CheckBuy()){
						PageLog pl = new PageLog(PageEnum.Page_Change, LogmentMgr.self.GetLogmentPathName(LogmentPathEnum.Path_WDXR), LogmentPathEnum.Path_WDXR);
						Logment.self.setPageGoto(pl);
						//打开超级无敌梅战士界面
						PanelGiftRole2WD.OpenPanel(true);
						return;
					}
				}

			}
			// A true result means a dialog opened, so the success panel is skipped.
			if(PanelStoryDialog.OpenPanel(Data.self.selectChapterI,DialogPath.Path_ChapterEnd))
				return;
			PanelGameSuccess.OpenPanel();
		});
	}
	public void ShowTipRewardRole(){
		if (tipRewardRole)tipRewardRole.SetShowTipRewardRole ();
	}
}
