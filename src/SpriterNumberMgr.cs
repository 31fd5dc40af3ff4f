/*
 * Holds one digit sprite set per number style and renders an integer into a row of UI Images.
 * Awake keeps the object across scene loads and stores it in the static self, so a later instance
 * replaces the reference. SetImageNumber splits the number into decimal digits and writes them
 * most significant first, with GetnumberSprite picking each sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SpriterNumberMgr : MonoBehaviour {
	
	public static SpriterNumberMgr self;

	public Sprite[] YellowNumSprites;
	public Sprite[] RedNumSprites;
	public Sprite[] WhiteNumSprites;
	public Sprite[] GreenNumSprites;
	public Sprite[] CoinsNumSprites;
	public Sprite[] RMBNumSprites;
	public Sprite[] LevelNumSprites;
	public Sprite[] LvNumSprites;
	public Sprite[] HurtNumSprites;
	public Sprite[] PowerNumSprites;
	public Sprite[] RMB_YellowNumSprites;
	public Sprite[] HeartNumSprites;
	public Sprite[] BossHpNumSprites;
	public Sprite[] WaveNumSprites;
	public Sprite[] HitNumSprites;
	public Sprite[] TargetNumSprites;
	public Sprite[] ChapterNumSprites;
	public Sprite[] RMBBlueSprites;
	public Sprite[] DistanceSprites;
	public Sprite[] EndLessWaveSprites;
	public Sprite[] EndLessWave1Sprites;

	void Awake(){
		DontDestroyOnLoad(gameObject);
		self = this;
	}

	//设置Image数字的图片
	public void SetImageNumber(int number,Image[] images,UiMgr.NumSpriteEnum numSpriteEnum,bool isCell,bool isShowZero){

		// The digit count comes from the string length. For example, 305 gives three slots, and
		// the loop below fills them as 3, 0, 5 from the back.
		int numLength = number.ToString().Length;
		int[] num = new int[numLength];


		// Zero is forced visible so that the number 0 still shows a single digit.
		isShowZero = (number != 0 ? isShowZero : true);

		for (int i = num.Length - 1; i >= 0; i--) {
			
			num[i] = number % 10;
			number /= 10;
			
		}
		bool isIn = false;

		for(int i = 0 ; i<images.Length; i++){
			
			// Images past the digit count are hidden, either themselves or their parent cell when
			// isCell is set. With five images and 305, the last two go dark.
			if(i >= num.Length){

				if(isCell) images[i].transform.parent.gameObject.SetActive(false);
				else images[i].gameObject.SetActive(false);
				continue;
			}
			// Once a digit shows, isIn keeps later zeros visible, so the 0 in 305 stays.
			// isShowZero only matters while no digit has been shown yet.
			if(num[i] > 0 || isShowZero || isIn){
				
				isIn = true;
				images[i].sprite = GetnumberSprite(numSpriteEnum,num[i]);
				if(isCell){
					images[i].transform.parent.gameObject.SetActive(true);
				}else{
					images[i].gameObject.SetActive(true);
				}
			}
			else if(isCell){
				images[i].transform.parent.gameObject.SetActive(false);
			}else{
				images[i].gameObject.SetActive(false);
			}
		}
	}
	
	
	/// <summary>
	/// The digit is used as the array index, so each set needs sprites for 0 to 9 in order.
	/// Unlisted styles fall back to the coin set.
	/// </summary>
	Sprite GetnumberSprite(UiMgr.NumSpriteEnum numSpriteType,int i){
		switch(numSpriteType){
			
		case UiMgr.NumSpriteEnum.Yellow:
			return YellowNumSprites[i];
			
		case UiMgr.NumSpriteEnum.Red:
			return RedNumSprites[i];
			
		case UiMgr.NumSpriteEnum.White:
			return WhiteNumSprites[i];
			
		case UiMgr.NumSpriteEnum.Green:
			return GreenNumSprites[i];
			
		case UiMgr.NumSpriteEnum.CoinsNum:
			return CoinsNumSprites[i];
			
		case UiMgr.NumSpriteEnum.RMBNum:
			return RMBNumSprites[i];
			
		case UiMgr.NumSpriteEnum.LevelNum:
			return LevelNumSprites[i];
			
		case UiMgr.NumSpriteEnum.LvNum:
			return LvNumSprites[i];

		case UiMgr.NumSpriteEnum.HurtNum:
			return HurtNumSprites[i];
			
		case UiMgr.NumSpriteEnum.PowerNum:
			return PowerNumSprites[i];

		case UiMgr.NumSpriteEnum.RMB_YellowNum:
			return RMB_YellowNumSprites[i];

		case UiMgr.NumSpriteEnum.HeartNum:
			return HeartNumSprites[i];

		case UiMgr.NumSpriteEnum.BossHp:
			return BossHpNumSprites[i];

		case UiMgr.NumSpriteEnum.WaveNum:
			return WaveNumSprites[i];
		case UiMgr.NumSpriteEnum.HitNum:
			return HitNumSprites[i];
		case UiMgr.NumSpriteEnum.TargetNum:
			return TargetNumSprites[i];
		case UiMgr.NumSpriteEnum.ChapterNum:
			return ChapterNumSprites[i];
		case UiMgr.NumSpriteEnum.RMB_Blue:
			return RMBBlueSprites[i];
		case UiMgr.NumSpriteEnum.DistanceNum:
			return DistanceSprites[i];
		case UiMgr.NumSpriteEnum.EndLessWaveNum:
			return EndLessWaveSprites[i];
		case UiMgr.NumSpriteEnum.EndLessWaveNum1:
			return EndLessWave1Sprites[i];
		default:
			return CoinsNumSprites[i];
		}
	}

}
