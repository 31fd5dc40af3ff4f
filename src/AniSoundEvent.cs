using UnityEngine;

/// <summary>
/// 动画音效事件的类
/// </summary>
public class AniSoundEvent : MonoBehaviour {
    /// <summary>
    /// 成功显示调用事件
    /// </summary>
    /// <param name="audioClip"></param>
    public void EventPoint(AudioClip audioClip)
    {
        // Called from animation events, so the clip is chosen per event in the animation.
        SoundEffectMgr.self.SetPlayEffectAC(audioClip);
    }
}
