/*
 * One persistent instance routes all audio. Background music goes to bgAS, one-shot effects to
 * effectAS, and voice to speakAS, where a new clip cuts off the previous one. Single and pooled
 * loops play on loopaudio and its clones. Clips listed in E_UI_Tank or E_UI_Plane count as voice
 * even when sent through SetPlayEffectAC. Pooled loops are reference-counted by clip name: each
 * start adds one, each stop removes one, and the source stops and returns to the free list when
 * the count reaches zero. Muting is done by setting volumes to 0 or 1 and recording the state in
 * beAllSoundPlay.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundEffectMgr : MonoBehaviour {

    public static SoundEffectMgr self;

    public AudioSource bgAS;
    public AudioSource effectAS;
    public AudioSource speakAS;
    /// <summary>
    /// Also the template that GetLoopAudioSource clones for the pool, so its settings carry over to
    /// every pooled source.
    /// </summary>
    public AudioSource loopaudio;

    public AudioClip M_BG_Menu;
    public AudioClip M_BG_Try;
    public AudioClip m_BG_Sky;
    public AudioClip M_BG_SkyBoss;

    public AudioClip E_Btn_Back;
    public AudioClip E_Btn_Click;
    public AudioClip E_Btn_Start;
    public AudioClip E_Open_ReadPacket;
    public AudioClip E_logo;
    public AudioClip E_UpLV_Down;
    public AudioClip E_UpLV_Ani;
    public AudioClip[] E_UI_Tank;
    public AudioClip[] E_UI_Plane;

    public AudioClip[] E_Settle_Star;
    public AudioClip[] E_Pass_Level;
    public AudioClip E_Settle_Fail;

    public AudioClip E_Login_Get;
    public AudioClip E_Luckey_Get;

    public AudioClip E_Role1_5;
    public AudioClip E_Ani_1_4;
    public AudioClip E_Ani_1_3;
    public AudioClip E_Ani_App;
    public AudioClip E_Ani_2_1;
    public AudioClip E_Ani_2_3;
    public AudioClip E_TargetApp;
    public AudioClip E_FlyToSky;
    public AudioClip E_SkyBossWarn;
    public AudioClip E_Tank6DuoJiao;
    public AudioClip E_FlySkillCome;

    public AudioClip E_T5_Try;
    public AudioClip E_T5_Hand;
    public AudioClip E_T5_Foot;
    public AudioClip E_PropShieldApp;
    public AudioClip E_PropTip;
    public AudioClip E_PropItem;

    public AudioClip E_LotteryGet;

    public AudioClip[] E_EndlessSuccess;
    public AudioClip E_TreasureOpen;
    public AudioClip E_Score;
    public AudioClip E_Repair;
    public AudioClip E_BuyChange;
    public AudioClip E_Settle_Success;
    /// <summary>
    /// Starts false, so pooled sources created before SetAllSoundPlay is called play at volume 0.
    /// </summary>
    [System.NonSerialized]
    public bool beAllSoundPlay = false;

    /// <summary>
    /// Free pooled sources.
    /// </summary>
    List<AudioSource> loopAudioSource = new List<AudioSource>();
    /// <summary>
    /// Pooled sources currently assigned to a clip.
    /// </summary>
    List<AudioSource> loopAudioSourceUse = new List<AudioSource>();
    /// <summary>
    /// Active start count per clip name.
    /// </summary>
    Dictionary<string, int> loopAudioClipIndex = new Dictionary<string, int>();
    /// <summary>
    /// Pooled source last assigned to each clip name.
    /// </summary>
    Dictionary<string, AudioSource> loopAudioDic = new Dictionary<string, AudioSource>();
    void Awake() {
        self = this;
        // Survives scene loads, so self and the pooled sources stay valid across scenes.
        DontDestroyOnLoad(gameObject);
    }

    public void SetAllSoundPlay() {
        beAllSoundPlay = true;
        SetBgAudioVolume(1);
        SetEffectAudioVolume(1);
        SetSpeakAudioVolume(1);
        SetLoopAudioSourceVolume(1);
    }
    public void SetAllSoundStop() {
        beAllSoundPlay = false;
        SetBgAudioVolume(0);
        SetEffectAudioVolume(0);
        SetSpeakAudioVolume(0);
        SetLoopAudioSourceVolume(0);
    }

    /// <summary>
    /// 播放非持续性音效
    /// </summary>
    public void SetPlayEffectAC(AudioClip audioClip) {
        if (audioClip == null) {
            return;
        }
        // Voice clips go through speakAS so that only one plays at a time.
        if (beRoleAudio(audioClip)) {
            SetPlaySpeakAC(audioClip);
        } else {
            effectAS.PlayOneShot(audioClip);
        }
    }
    public void SetPlayEffectAC(AudioClip audioClip, float volume) {
        if (beRoleAudio(audioClip)) {
            SetPlaySpeakAC(audioClip);
        } else {
            effectAS.PlayOneShot(audioClip, volume);
        }
    }
    /// <summary>
    /// 播放语音,播放语音时会停止之前的语音
    /// </summary>
    public void SetPlaySpeakAC(AudioClip audioClip) {
        // Stopping first makes the new clip start from its beginning even if the same clip was
        // playing.
        speakAS.Stop();
        speakAS.clip = audioClip;
        speakAS.Play();
    }
    public void SetStopSpeakAC() {
        speakAS.Stop();
    }

    /// <summary>
    /// 播放持续音效
    /// </summary>
    public void SetPlayloopAC(AudioClip audioClip) {
        loopaudio.clip = audioClip;
        loopaudio.Play();
    }
    public void SetPlayloopAC(bool isPlay) {
        if (isPlay) {
            loopaudio.Play();
        } else {
            loopaudio.Stop();
        }
    }

    /// <summary>
    /// 背景音乐播放
    /// </summary>
    public void SetPlayBgAC(AudioClip audioClip) {
        bgAS.clip = audioClip;
        bgAS.Play();
    }
    public void SetPlayBgAC(bool isPlay) {
        if (isPlay) {
            bgAS.Play();
        } else {
            bgAS.Stop();
        }
    }

    /// <summary>
    /// 音频声音大小
    /// </summary>
    /// <param name="volume"></param>
    public void SetBgAudioVolume(float volume) {
        bgAS.volume = volume;
    }
    public void SetSpeakAudioVolume(float volume) {
        // loopaudio and all pooled loop sources follow the voice volume.
        loopaudio.volume = volume;
        speakAS.volume = volume;
        SetLoopAudioSourceVolume(volume);
    }
    public void SetEffectAudioVolume(float volume) {
        effectAS.volume = volume;
    }

    public void SetLoopAudioStop() {
        loopaudio.Stop();
    }

    /// <summary>
    /// 判断是不是role音效
    /// </summary>
    bool beRoleAudio(AudioClip audioClip) {
        // Compares by reference against both lists.
        for (int i = 0; i < E_UI_Tank.Length; i++) {
            if (audioClip == E_UI_Tank[i])
                return true;
        }
        for (int i = 0; i < E_UI_Plane.Length; i++) {
            if (audioClip == E_UI_Plane[i])
                return true;
        }
        return false;
    }
    //////////////////
    //新增持续音效使用
    //////////////////

    /// <summary>
    /// 播放一直播放的音效,一般用于子弹 通过引用计数控制开启与关闭,播放时增加引用计数,关闭时减少引用计数,减至0时音效关闭
    /// </summary>
    public void SetPlayLoopAudio(AudioClip audioClip) {
        if (audioClip == null) {
            return;
        }

        string audioClipName = audioClip.name;
        // Counts are keyed by name, so two clip objects with the same name share one count and one
        // source. The first start sets the count to 1 and plays on a pooled source; a second start
        // only raises the count to 2.
        if (loopAudioClipIndex.ContainsKey(audioClipName) && loopAudioClipIndex[audioClipName] > 0) {
            loopAudioClipIndex[audioClipName]++;
        } else {
            loopAudioClipIndex[audioClipName] = 1;
            AudioSource audioSource = GetLoopAudioSource();
            loopAudioDic[audioClipName] = audioSource;
            audioSource.clip = audioClip;
            audioSource.Play();
            // The new source's volume comes from beAllSoundPlay, not from the last volume passed
            // to SetSpeakAudioVolume.
            if (beAllSoundPlay) {
                audioSource.volume = 1;
            } else {
                audioSource.volume = 0;
            }
        }
    }
    public void SetStopLoopAudio(AudioClip audioClip) {
        if (audioClip == null) {
            return;
        }

        string audioClipName = audioClip.name;
        if (loopAudioClipIndex.ContainsKey(audioClipName) && loopAudioClipIndex[audioClipName] > 0) {
            loopAudioClipIndex[audioClipName]--;
            // With a count of 2, one stop leaves 1 and the sound keeps playing; the next stop
            // reaches 0 and returns the source. The source is returned only if it is still in use
            // and still holds this clip by name.
            if (loopAudioClipIndex[audioClipName] <= 0 && loopAudioSourceUse.Contains(loopAudioDic[audioClipName])
                && loopAudioDic[audioClipName].clip.name == audioClipName) {
                loopAudioSource.Add(loopAudioDic[audioClipName]);
                loopAudioSourceUse.Remove(loopAudioDic[audioClipName]);
                loopAudioDic[audioClipName].Stop();
            }
        }
    }
    public bool BeLoopAudioPlaying(AudioClip audioClip) {
        if (audioClip == null) {
            return false;
        }

        string audioClipName = audioClip.name;
        if (loopAudioClipIndex.ContainsKey(audioClipName) && loopAudioClipIndex[audioClipName] > 0) {
            return true;
        }
        return false;
    }
    AudioSource GetLoopAudioSource() {
        AudioSource audioSource;
        if (loopAudioSource.Count > 0) {
            // Takes the last free source, so the most recently released one is reused first.
            audioSource = loopAudioSource[loopAudioSource.Count - 1];
            loopAudioSource.Remove(audioSource);
            loopAudioSourceUse.Add(audioSource);
            return audioSource;
        } else {
            // Cloned from loopaudio and parented to this object so it persists with the manager.
            AudioSource newAudioSource = GameObject.Instantiate(loopaudio);
            newAudioSource.transform.SetParent(transform);
            loopAudioSourceUse.Add(newAudioSource);
            return newAudioSource;
        }
    }
    public void SetLoopAudioSourceVolume(float volume) {
        for (int i = 0; i < loopAudioSourceUse.Count; i++) {
            loopAudioSourceUse[i].volume = volume;
        }
        for (int i = 0; i < loopAudioSource.Count; i++) {
            loopAudioSource[i].volume = volume;
        }
    }
    public void SetClearAudioSource() {
        // Stops every pooled source and marks all as free, but the counts in loopAudioClipIndex
        // stay as they are. A later SetPlayLoopAudio for a clip whose count is still above zero
        // therefore only increments the count and starts no source.
        loopAudioSource.AddRange(loopAudioSourceUse);
        loopAudioSourceUse.Clear();
        for (int i = 0; i < loopAudioSource.Count; i++) {
            loopAudioSource[i].Stop();
        }
    }
}
