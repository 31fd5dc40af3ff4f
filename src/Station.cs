/*
 * Drives a supply station's idle cycle on its Animator: Idle1 hands over to Idle2, and during
 * Idle2 a show and a welcome may each play once before beTakeUp returns the cycle. The entry
 * states are left alone, and the manager starts the entry through SetComeIn.
 */
using UnityEngine;

public class Station : MonoBehaviour
{
    private Animator myAnimator;
    public GameObject effect;
    private float Idle1ToIdle2time = 0;
    private float jumpTime = 0;
    private AnimatorStateInfo aniInfo;
    private bool isPlayShowEnd = false;
    private bool isPlayWelcomeEnd = false;
    public AudioClip audio;
    [CNName("切换到welcome的时间")]
    public float toWelcomeTime = 10;
    [CNName("切换到welcome的概率")]
    public float toWelcomeRate = 1;
    [CNName("idle2存在的时间")]
    public float idle2ExistTime = 10;
    [CNName("切换到show的时间")]
    public float toShowTime = 10;
    [CNName("切换到show的概率")]
    public float toShowRate = 1;
    [CNName("idle1存在的的时间")]
    public float idle1ExistTime = 10;

    void Awake()
    {
        myAnimator = transform.GetComponentInChildren<Animator>();
    }
    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        // Pooled stations are re-enabled, so each use restarts from the Null state with the effect
        // hidden.
        myAnimator.Play("Null");
        isPlayShowEnd = false;
        isPlayWelcomeEnd = false;
        effect.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        aniInfo = myAnimator.GetCurrentAnimatorStateInfo(0);

        // Nothing runs during the entry states or before the entry has begun.
        if (aniInfo.IsName("ComeIn") || aniInfo.IsName("Transform") || aniInfo.IsName("Null"))
        {
            return;
        }
        if (!effect.activeSelf)
        {
            effect.SetActive(true);
        }
        if (aniInfo.IsName("Idle2") || aniInfo.IsName("Idle1"))
        {
            Idle1ToIdle2time += Tool.deltaTime;
        }
        if (aniInfo.IsName("Idle2"))
        {
            jumpTime += Tool.deltaTime;
        }
        float random = UnityEngine.Random.Range(0f, 1f);
        // After idle2ExistTime outside Idle1, beTakeUp fires and the timers and once-per-cycle
        // flags reset for the next round.
        if (Idle1ToIdle2time > idle2ExistTime && !aniInfo.IsName("Idle1"))
        {
            myAnimator.SetTrigger("beTakeUp");
            Idle1ToIdle2time = 0;
            isPlayShowEnd = false;
            isPlayWelcomeEnd = false;
            jumpTime = 0;
            return;
        }
        else if (Idle1ToIdle2time > idle1ExistTime && !aniInfo.IsName("Idle2") && !aniInfo.IsName("Show") && !aniInfo.IsName("Welcome"))
        {
            // After idle1ExistTime in Idle1, or in any state outside Idle2, Show and Welcome, the
            // station is pushed to Idle2; beThrow fires only from Idle1.
            if (aniInfo.IsName("Idle1"))
            {
                myAnimator.SetTrigger("beThrow");
            }
            myAnimator.SetBool("beIdle2", true);
            Idle1ToIdle2time = 0;
            jumpTime = 0;
        }
        // Show and welcome share one roll per frame, and a rate of 1 passes almost always. Each
        // plays at most once per Idle2 cycle until beTakeUp clears its flag.
        if (aniInfo.IsName("Idle2") && jumpTime > toShowTime && !aniInfo.IsName("Show") && random < toShowRate && !isPlayShowEnd)
        {
            myAnimator.SetBool("beShow", true);
            isPlayShowEnd = true;
        }
        if (aniInfo.IsName("Idle2") && jumpTime > toWelcomeTime && !aniInfo.IsName("Welcome") && random < toWelcomeRate && !isPlayWelcomeEnd)
        {
            myAnimator.SetBool("beWelcome", true);
            if (audio != null)
            {
                SoundEffectMgr.self.SetPlayEffectAC(audio);
            }
            
            isPlayWelcomeEnd = true;
        }
    }

    public void SetComeIn()
    {
        myAnimator.SetTrigger("beTransform");
    }

    public void ShowWindows(bool show)
    {
        if(show)
        {
            Debug.Log("SHOW");
        }
        else
        {
            Debug.Log("HIDE");
        }
    }
}
