/*
 * A virtual joystick. The initial pointer press records the pointer and sets isClick, drag events
 * update that position, and JoystickController moves the knob toward the pointer each frame,
 * clamped to a radius. Ending a drag or a plain click recenters the knob. The direction flag
 * children follow the sign of the knob's x offset, and the pointer events also notify the teaching
 * panels.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IDragHandler, IEndDragHandler, IInitializePotentialDragHandler , IPointerClickHandler {

	public RectTransform joystickCenter;
	public RectTransform joystickBackground;
	public RectTransform joystickRect;

	public Transform leftFlag;
	public Transform rightFlag;

	private float radius;
	private float touchDis;

	private GameObject leftFlag1,leftFlag2,rightFlag1,rightFlag2;
	[System.NonSerialized] public bool isClick;
	private Vector2 clickPosition;
	private bool changeflag;

	void Awake () {
		// radius is in the 960-wide reference units that JoystickController converts screen pixels
		// into.
		radius = 70;
		touchDis = 150;

		leftFlag1 = leftFlag.GetChild (0).gameObject;
		leftFlag2 = leftFlag.GetChild (1).gameObject;
		rightFlag1 = rightFlag.GetChild (0).gameObject;
		rightFlag2 = rightFlag.GetChild (1).gameObject;
	}

	void Start () {
		ChangeAlpha (1);
	}

	void Update () {
		JoystickController ();
		if (Player.self && !Player.self.isKeyBoardControl) {
		}
	}

	/**Update*/
	//----------------------Joystick------------------------------------
	public void JoystickController()
	{
		if (isClick) {
			// Screen pixels are scaled by 960/Screen.width on both axes, so on a 1920-pixel screen
			// the point (1920,540) becomes (960,270); the distance is measured from joystickRect.
			float dis =  Vector2.Distance(new Vector2(clickPosition.x,clickPosition.y)/(float)Screen.width*960,joystickRect.anchoredPosition);

			if (dis < radius) {
				joystickCenter.anchoredPosition = new Vector2 (clickPosition.x/Screen.width*960 - joystickRect.anchoredPosition.x, clickPosition.y/Screen.width*960 - joystickRect.anchoredPosition.y);
			}
			else{
				// Beyond the radius the offset is rescaled to length radius: offset (140,0) at
				// distance 140 becomes (70,0).
				Vector2 electacl = (new Vector2(clickPosition.x,clickPosition.y)/(float)Screen.width*960 - joystickRect.anchoredPosition);
				Vector2 v = electacl*radius/dis;
				joystickCenter.anchoredPosition = v;
			}

			// During move teaching the knob may not go left of the background's x.
			if(GamePanel.self.beTeachMove){
				Vector2 vec = joystickCenter.anchoredPosition;
				if(vec.x < joystickBackground.anchoredPosition.x){
					joystickCenter.anchoredPosition = new Vector2(joystickBackground.anchoredPosition.x,joystickCenter.anchoredPosition.y);
				}
			}
		} else {
			changeflag = true;
		}
		showDirectionFlag ();
	}

	private void showDirectionFlag(){
		changeflag = false;
		if (isClick) {
			// Right input shows leftFlag1 and rightFlag2, otherwise leftFlag2 and rightFlag1; the
			// activeSelf checks avoid calling SetActive every frame.
			if(joystickCenter.anchoredPosition.x > 0){
				if(!leftFlag1.activeSelf)leftFlag1.SetActive(true);
				if(leftFlag2.activeSelf)leftFlag2.SetActive(false);
				if(rightFlag1.activeSelf)rightFlag1.SetActive(false);
				if(!rightFlag2.activeSelf)rightFlag2.SetActive(true);
			}
			else{
				if(leftFlag1.activeSelf)leftFlag1.SetActive(false);
				if(!leftFlag2.activeSelf)leftFlag2.SetActive(true);
				if(!rightFlag1.activeSelf)rightFlag1.SetActive(true);
				if(rightFlag2.activeSelf)rightFlag2.SetActive(false);
			}
		}else{
			leftFlag1.SetActive(true);
			leftFlag2.SetActive(false);
			rightFlag1.SetActive(true);
			rightFlag2.SetActive(false);
		}
	}

	public void OnInitializePotentialDrag (PointerEventData eventData)
	{
		ChangeAlpha(1);
		// Tracking starts at touch-down, before any drag movement.
		clickPosition = eventData.position;
		isClick = true;

        PanelTeach.self.SetPointTeachBtn(true, TeachEnum.Teach_Move);
		GamePanel.self.SetFreeTeachClose ();
	}

	public void OnEndDrag (PointerEventData eventData)
	{
		// This guard makes a second end, for example a click after a drag, do nothing.
		if (!isClick)
			return;
		ChangeAlpha(1);
		joystickCenter.anchoredPosition = Vector2.zero;
		isClick = false;

        PanelTeach.self.SetPointTeachBtn(false, TeachEnum.Teach_Move);
	}

	public void OnDrag (PointerEventData eventData)
	{
		clickPosition = eventData.position;
		GamePanel.self.SetFreeTeachClose ();
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		// A click without a drag ends tracking too; OnEndDrag never reads its argument.
		OnEndDrag (null);
	}

	private void ChangeAlpha(float alphaValue){
		joystickCenter.GetComponent<UnityEngine.UI.Image> ().color = new Color(1,1,1,alphaValue);
	}
}
