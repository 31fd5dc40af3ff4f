/*
 * Shows the enemy combo counter. Each frame it reads the combo count from ChapterMgr and moves the
 * displayed number toward it one step at a time, with steps at least 0.15 s apart. Each step
 * pulses the number's scale and briefly flashes a top particle, while a back particle flashes for
 * one second in every three. When the combo drops to zero, the display keeps counting until it
 * catches up, then resets and hides.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class DoubleHit : MonoBehaviour {
    public static int n;

    public Transform HitTF;
    public SpriteNumber hitNum;

    public Transform particle_back;
    public Transform particle_top;

    private int hitnums;
    private int maxhitnum;
    private int curhitnum;
    private bool beShowHit;

    Tween scaletween;

    private bool add;

    private bool beShowBack;
    private bool beShowTop;

    // Use this for initialization
    void OnEnable()
    {
        hitnums = 0;
        maxhitnum = 0;
        curhitnum = 0;
        beShowHit = false;
        add = false;
        beShowTop = false;
        beShowBack = false;
        particle_back.gameObject.SetActive(false);
    }
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        showDoubleHit();
        showParticleBack();
	}

    void showDoubleHit()
    {
        hitnums = ChapterMgr.self.CurEnemyComboNum;
        if (hitnums > 0)
        {
            HitTF.gameObject.SetActive(true);
        }

        if (hitnums > 0)
        {
            // On the first frame a combo appears, the display restarts from 0, so a jump straight
            // to 5 plays 1, 2, 3, 4, 5 at 0.15 s intervals.
            maxhitnum = hitnums;
            if(!beShowHit)
            {
                beShowHit = true;
                curhitnum = 0;
            }

            if(curhitnum < maxhitnum)
            {
                hitAni();
            }
        }
        else
        {
            // The combo is over, but the display first finishes counting to the last maximum it
            // saw, then resets and hides.
            beShowHit = false;
            if(curhitnum < maxhitnum)
            {
                hitAni();
            }
            else
            {
                curhitnum = 0;
                maxhitnum = 0;
                HitTF.gameObject.SetActive(false);
            }
        }
    }

    void hitAni()
    {
        // add stays true for 0.15 s after each step (see showDelay), which limits the count to one
        // step per interval.
        if(add)
        {
            return;
        }

        add = true; 
        curhitnum++;

        if(scaletween != null)
        {
            scaletween.Kill();
        }
        hitNum.transform.localScale = new Vector3(1f, 1f, 1f);
        hitNum.transform.GetChild(0).localScale = new Vector3(1f, 1f, 1f);
        hitNum.transform.GetChild(1).localScale = new Vector3(1f, 1f, 1f);

        // Counts 1 to 10 and every multiple of 10 pulse the whole number; other counts, such as 11
        // or 23, pulse only child 1.
        if (curhitnum <= 10 || curhitnum % 10 == 0)
        {
            hitNum.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            scaletween = hitNum.transform.DOScale(1f, 0.3f);
        }
        else
        {
            hitNum.transform.GetChild(1).localScale = new Vector3(1.5f, 1.5f, 1.5f);
            scaletween = hitNum.transform.GetChild(1).transform.DOScale(1f, 0.3f);
        }

        showParticleTop();

        hitNum.setNumber(curhitnum);
        StartCoroutine(showDelay());
    }

    IEnumerator showDelay()
    {
        yield return new WaitForSeconds(0.15f);
        add = false;
    }

    /// <summary>
    /// This runs every frame, and the 3 s guard means the back particle turns on for 1 s at the
    /// start of each 3 s cycle.
    /// </summary>
    void showParticleBack()
    {
        if(beShowBack)
        {
            return;
        }
        
        beShowBack = true;
        particle_back.gameObject.SetActive(true);
        StartCoroutine(showBackDelay());
        StartCoroutine(showParticleBackDelay());
    }

    IEnumerator showBackDelay()
    {
        yield return new WaitForSeconds(1f);
        particle_back.gameObject.SetActive(false);
    }

    IEnumerator showParticleBackDelay()
    {
        yield return new WaitForSeconds(3f);
        beShowBack = false;
    }

    void showParticleTop()
    {
        if(beShowTop)
        {
            return;
        }
       
        beShowTop = true;
        particle_top.gameObject.SetActive(true);
        StartCoroutine(showParticleTopDelay());
    }

    IEnumerator showParticleTopDelay()
    {
        yield return new WaitForSeconds(0.3f);
        beShowTop = false;
        particle_top.gameObject.SetActive(false);
    }
}
