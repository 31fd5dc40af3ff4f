/*
 * Shows a distance marker with one randomly chosen icon. Once it is off-camera and behind the
 * player in attack mode, it asks the endless-mode pool to take it back after 15 seconds.
 */
using UnityEngine;

public class RoadSigns : MonoBehaviour {

    public GameObject[] icon;
    public TextMesh num;
    [CNName("出屏幕后延迟消失时间")]
    public float destroyTime;
    private bool isHide = false;
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Pooled signs are re-enabled, so clearing every icon stops icons from earlier uses from
    /// adding up before SetData turns one on.
    /// </summary>
    void OnEnable()
    {
        for (int i = 0; i < icon.Length; i++){
            icon[i].SetActive(false);
        }
        isHide = false;
    }

	// Update is called once per frame
	void Update () {
        if (Player.self == null)
        {
            return;
        }
        if (!Tool.CheckInCamera(transform, Mathf.Abs(transform.position.x - Camera.main.transform.position.x)))
        {
            Vector3 thisPos = transform.position;
            // isHide keeps the delayed return from being requested more than once per use.
            if (thisPos.z < Player.self.transform.position.z && !isHide && Data.self.isAttackMode)
            {
                EndLessModeMgr.Instance.HidePoolItem(gameObject, 15);
                isHide = true;
            }
        }
	}

    public void SetData(int dis)
    {
        num.text = dis + "M";
        icon[UnityEngine.Random.Range(0, icon.Length)].SetActive(true);
    }
}
