using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class ShowWordTips : MonoBehaviour {
    public RectTransform thisTF;
    public Text wordTip;

    System.Action endAction;

    Vector3 initPos;
    bool hasInitPos;
    // Use this for initialization
    void Start () {
        if (hasInitPos) return;
        // Captured once, in Start or on the first tip, so every later tip restarts from the layout position rather than
        // from where the last one drifted.
        initPos = new Vector3(thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y, thisTF.anchoredPosition3D.z);
        hasInitPos = true;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowWordTip(string tip,System.Action action) {
        gameObject.SetActive(true);
        if (!hasInitPos) {
            initPos = new Vector3(thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y, thisTF.anchoredPosition3D.z);
            hasInitPos = true;
        }
        // Resetting here matters because the rise is relative to the current position; without it
        // repeated tips would climb higher each time.
        thisTF.anchoredPosition3D = new Vector3(initPos.x, initPos.y, initPos.z);
        wordTip.text = tip;
        this.endAction = action;
        transform.GetComponent<CanvasGroup>().alpha = 1;
        StartCoroutine(wordAni());
    }

    IEnumerator wordAni() {
        thisTF.DOAnchorPos3D(thisTF.anchoredPosition3D + new Vector3(0, 100, 0), 0.3f);
        // The tip rises 100 units over 0.3 seconds, then holds for about a second before fading.
        yield return StartCoroutine(Data.self.GameDelayTime(1f));
        transform.GetComponent<CanvasGroup>().alpha = 1;
        // A 0.05 step per frame takes 20 frames to reach zero, so fade time follows the frame
        // rate.
        while (transform.GetComponent<CanvasGroup>().alpha > 0) {
            transform.GetComponent<CanvasGroup>().alpha -= 0.05f;
            yield return null;
        }
        yield return StartCoroutine(Data.self.GameDelayTime(0.3f));
        thisTF.gameObject.SetActive(false);
        if (endAction != null)
            endAction();
    }
}
