/*
 * Drives the player portrait HUD: on enable it picks the current character's head sprite and
 * resets the bars; each frame it sets health and anger fills from current over maximum values.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadIma : MonoBehaviour {
	public Image headIma;
	public Image curHpIma;
	public Image curAngleIma;
	public Sprite[] headSprite;
	private float tempFillAmount;

	void OnEnable () {		
		headIma.sprite = headSprite [Data.self.curPlayerI];
		curHpIma.fillAmount = 1f;
		curAngleIma.fillAmount = 0f;
	}

	void Update () {
		tempFillAmount = (float)Player.self.curHp / (float)Player.self.maxHp;
		// The fill is written only when the ratio changes, e.g. 30/120 gives 0.25.
		if(tempFillAmount != curHpIma.fillAmount)curHpIma.fillAmount = tempFillAmount;

		tempFillAmount = (float)Player.self.curAngry/(float)ReadXml.All_Player_Datas [Data.self.curPlayerI].MaxAngle;
		if(tempFillAmount != curAngleIma.fillAmount)curAngleIma.fillAmount = tempFillAmount;
	}
}
