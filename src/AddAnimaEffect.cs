/*
 * Fires a list of timed effects while an Animator plays one named state. SetAddAnima stores the
 * animator and state name and activates this object. Its OnEnable then hides toggle-mode effect
 * objects and rewinds the cursor. Each UpdateAnima call compares layer 0's normalized time with
 * the current entry's aniTime; once that time is reached, it spawns the entry's object from the
 * pool or toggles it, plays its clip and advances. After the last entry the object deactivates
 * itself, so a new SetAddAnima is needed to replay.
 */
using UnityEngine;

[System.Serializable]
public class AnimaPointEffect
{
    // 动画时间点
    public float aniTime;
    // 是否隐藏物体，false是显示物体
    public bool beDisappearObj;
    // 特效物体
    public GameObject effectObj;
    // 声音文件
    public AudioClip effectAudioClip;
    // 生成物体的位置
    [KV.VisibilityWithBoolAttribute("beCreatObj",true)]
    public Transform effectPos;
    // 生成物体的父节点
    [KV.VisibilityWithBoolAttribute("beCreatObj",true)]
    public Transform parentTargetObj;
    // 物体位置
    [KV.VisibilityWithBoolAttribute("beCreatObj",true)]
    public Vector3 disPos;
    // 生成物体还是选择设置显示或隐藏
    public bool beCreatObj = true;
}

public class AddAnimaEffect : MonoBehaviour
{
    // 监测的anima
    Animator myAnimator;
    // 动画状态名字
    string curAniName;
    // 动画节点特效
    public AnimaPointEffect[] pointEffects;
    // 特效节点编号
    int pointEffI = 0;
    
    void OnEnable()
    {
        SetInitAnima();
        pointEffI = 0;
    }

    public void SetInitAnima()
    { 
        for (int i = 0; i < pointEffects.Length; i++)
        {
            if (pointEffects[i].effectObj != null)
            {
                if (!pointEffects[i].beCreatObj)
                {
                    pointEffects[i].effectObj.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Not a Unity message, so the owner must call it every frame. At most one entry fires per
    /// call, so two entries with equal aniTime fire on consecutive calls. While another state is
    /// current, the cursor waits rather than resetting.
    /// </summary>
    public void UpdateAnima()
    {
        if (myAnimator == null)
            return;
        AnimatorStateInfo stateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName(curAniName))
        {
            if (pointEffI < pointEffects.Length)
            {
                // normalizedTime keeps growing across loops (1.3 is 30% into the second pass), so
                // a looping state still fires each entry only once, because the cursor has already
                // moved past it.
                if (stateInfo.normalizedTime >= pointEffects[pointEffI].aniTime)
                {
                    if (pointEffects[pointEffI].effectObj != null)
                    {
                        if (pointEffects[pointEffI].beCreatObj)
                        {
                            // With effectPos set, disPos is an offset from that transform's world
                            // position, e.g. (0,1,0) with a point at (5,0,2) spawns at (5,1,2);
                            // otherwise disPos is used as a world position.
                            Vector3 disPos = pointEffects[pointEffI].disPos;
                            // 生成物体的位置
                            if (pointEffects[pointEffI].effectPos != null)
                            {
                                disPos += pointEffects[pointEffI].effectPos.position;
                            }
                            Data.self.objectPool.SetSpawn(pointEffects[pointEffI].effectObj, disPos, Quaternion.identity, null, true);
                        }
                        else
                        {
                            pointEffects[pointEffI].effectObj.SetActive(!pointEffects[pointEffI].beDisappearObj);
                        }
                    }
                    // 物体的音频
                    if(pointEffects[pointEffI].effectAudioClip!=null)
                    {
                        SoundEffectMgr.self.SetPlayEffectAC(pointEffects[pointEffI].effectAudioClip);
                    }
                    // The clip plays and the cursor advances even when effectObj is null.
                    pointEffI++;
                    if (pointEffI >= pointEffects.Length)
                    {
                        gameObject.SetActive(false);
                    }
                }

            }
        }

    }
    // 设置动画和起始动画状态
    public void SetAddAnima(Animator anima,string curStateName)
    {
        myAnimator = anima;
        curAniName = curStateName;
        gameObject.SetActive(true);
        pointEffI = 0;
    }

}
