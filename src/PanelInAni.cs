/*
 * Runs a one-shot callback once the Animator's current layer-0 state has played through. SetInAni
 * stores the action, and Update checks normalizedTime each frame.
 */
using UnityEngine;

/// <summary>
/// 界面打开动画
/// </summary>
public class PanelInAni : MonoBehaviour {
    public Animator inAni;
    AnimatorStateInfo ani_stateinfo;
    private System.Action aniOverAction;
    // Use this for initialization
    void Start () {
	
	}
    public void SetInAni(System.Action action)
    {
        this.aniOverAction = action;
    }
    void Update () {
        this.UpdateAni();
    }
    void UpdateAni()
    {//自动动画
        ani_stateinfo = inAni.GetCurrentAnimatorStateInfo(0);
        //判断当前动作是否结束
        if (ani_stateinfo.normalizedTime >= 1)
        {
            if(this.aniOverAction != null)
            {
                // The action is cleared before it runs, so it fires once per SetInAni call even
                // while the state stays at its end, and the callback may register a new one.
                System.Action action = this.aniOverAction;
                this.aniOverAction = null;
                action();
            }
        }
    }
}
