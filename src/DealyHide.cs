/*
 * Hides its object after a fixed delay or, in animation mode, once the animator's current layer-0
 * state finishes its first pass. Hiding can optionally hand the object back to the pool first. The
 * mode is chosen on every enable, so a reused pooled object starts its timer again.
 */
using UnityEngine;
using System.Collections;

public class DealyHide : MonoBehaviour
{
    public bool beRecycleInPool;
    [KV.VisibilityWithBoolAttribute("beDelayOnAniTM",false)]
    public float delayHideTm;
    public bool beDelayOnAniTM;
    [KV.VisibilityWithBoolAttribute("beDelayOnAniTM",false)]
    public bool beIngoreTime;
    [KV.VisibilityWithBoolAttribute("beDelayOnAniTM", true)]
    public Animator myAnimator;
    bool isRectTransform;
	void OnEnable ()
    {
        if (gameObject.GetComponent<RectTransform>() != null)
            isRectTransform = true;
        else isRectTransform = false;


		if (beDelayOnAniTM == false)
        {
			if (beIngoreTime == false)
			{
				Tool.SetCoroutine (this, delegate() 
				{
					SetHide ();
				}, delayHideTm, false);
			}
			else
			{
				StartCoroutine (DelayHide ());
			}
		}
    }
	
	void Update ()
    {
		if (beDelayOnAniTM == true)
		{
			if (myAnimator)
			{
				AnimatorStateInfo animaState = myAnimator.GetCurrentAnimatorStateInfo (0);
				// SetHide deactivates the object, which stops Update, so this fires once per
				// activation.
				if (animaState.normalizedTime >= 1.0f)
				{
					SetHide ();
				}
			}
		}
	}
    // 不受时间缩放影响
    IEnumerator DelayHide()
    {
        yield return StartCoroutine(Data.self.GameDelayTime(delayHideTm));
        SetHide();
    }

    void SetHide()
    {
        // A recycled object is still deactivated right after being handed to the pool.
        if (beRecycleInPool)
            Pool.SetRecycleOrDestroy(gameObject);
        gameObject.SetActive(false);
    }
}
