/*
 * A floating damage number. On each activation SetInit records the world position, resets the
 * hurtNum child and tweens it sideways by Xmove and up by Ymove over showTime. It then passes
 * Tool.SetCoroutine a deactivation callback with a delay of showTime + deadTime. Update projects
 * the recorded world point through the main camera and back through the UI camera each frame, so
 * the number follows that spot as the view moves.
 */
using UnityEngine;
using DG.Tweening;

public class UINumber : MonoBehaviour
{


    Vector3 TFScreenPosition; 	
    Vector3 TFWorldPosition;

    public UnityEngine.UI.Image[] NumImage;
    public UiMgr.NumSpriteEnum color;

    public Transform hurtNum;
    Vector3 inithurtNumLocalV3;
    public float showTime;
    public float deadTime;
    public float Xmove;
    public float Ymove;

    float distanceX;

    bool isStarted;

    AnimatorStateInfo CurAnimatorStateInfo;

     void Awake()
    {       
        // The starting offset is cached once so each reuse restarts the drift from the same place.
        inithurtNumLocalV3 = hurtNum.localPosition;
    }

    void OnEnable()
    {
        // The first enable happens before Start, so this guard keeps the first activation from
        // initialising twice. Later enables, such as reuse after deactivation, re-run SetInit.
        if(isStarted)
        {
            SetInit();
        }               
    }
    void Start()
    {
        isStarted = true;
        SetInit();
    }

    void SetInit()
    {
        TFWorldPosition = transform.position;

        Quaternion playerqua = Player.self.transform.rotation;
        // When the player's rotation has a non-zero y component, the sideways drift is mirrored.
        distanceX = playerqua.y != 0 ? -Xmove : Xmove;
        hurtNum.localPosition = inithurtNumLocalV3;        
        hurtNum.DOLocalMove(new Vector3(hurtNum.localPosition.x + distanceX, hurtNum.localPosition.y + Ymove, hurtNum.localPosition.z),showTime, false).SetEase(Ease.OutCubic);

        Tool.SetCoroutine(this, () =>
        {
            transform.DOKill(false);
            gameObject.SetActive(false);

        }, showTime + deadTime);
    }


    void Update()
    {
        if (Camera.main == null)
        {
            return;
        }
        Vector3 newAvatarScreenPostion = Camera.main.WorldToScreenPoint(TFWorldPosition);
        newAvatarScreenPostion = UiMgr.self.UICamera.ScreenToWorldPoint(newAvatarScreenPostion);
        // A fixed z of 1 keeps the number on a constant plane in front of the UI camera.
        newAvatarScreenPostion.z = 1;
        transform.position = newAvatarScreenPostion;
		

    }
  

    public void SetImaNum(int num)
    {
        SpriterNumberMgr.self.SetImageNumber(num, NumImage, color, false, false);
    }
}
