/*
 * Shows one role's card: a name sprite, a star-level sprite, a level text and a fight value that
 * counts toward its new number. showSort picks the tank or follower save and property arrays by
 * role type and writes the static parts at once. It then stores a target fight value and a
 * per-frame step. Update moves the shown value by that step each frame until it lands, and pulses
 * the number's scale if the value rose.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
public class SortCompent : MonoBehaviour
{
//-----------------------------
    public Image starLvImg;
    public Image sortNameImg;
    public Text[] roleLvTX;

    public SpriteNumber fightNum;
    public Transform fightUpAni;
    public Transform fightLineAni;

    private int lastfightnum;

    /// <summary>
    /// Per-frame step, a fiftieth of the gap after integer division. 1000 to 2000 gives 20. Any gap
    /// under 50 gives 0, which makes showFightAni jump straight to the target.
    /// </summary>
    private int disfightnum;

    private int nextfightnum;

    private Tweener tweenfightani;
    private bool showfightani;

	static TweenCallback ie;

    // Use this for initialization
    void Start()
    {
        if (fightUpAni != null)
        {
            fightUpAni.gameObject.SetActive(false);
        }
    }

	// Update is called once per frame
	void Update()
    {
        showFightAni();
    }

    public void showSort(RoleType roleType,int roleI)
    {
        hideTransform();
        // Tanks read _savePlayers and tankProperty, and every other role type reads _saveFollowC
        // and planeProperty. Only T_Plane also swaps the name sprite, so other types keep the
        // previous one.
        Data.SavePlayer sdata;
        RoleProperty rdata;
        //----------------stars
        if (roleType == RoleType.T_Tank)
        {
            sdata = Data.self._savePlayers[roleI];
            rdata = RoleCostData.self.tankProperty[roleI];
            sortNameImg.sprite = Constant.self.tankNamesImg[roleI];
        }
        else
        {
            sdata = Data.self._saveFollowC[roleI];
            rdata = RoleCostData.self.planeProperty[roleI];
            if (roleType == RoleType.T_Plane)
            {
                sortNameImg.sprite = Constant.self.planeNamesImg[roleI];
            }
        }

        //--------------level
        string lvStr = "等级 " + (sdata.level > 0 ? sdata.level.ToString() : "1") + "/" + RoleCostData.self.MaxLevel;
        int starLv = rdata.starLv;
        if (starLvImg != null)
        {
            starLvImg.sprite = Constant.self.starLvImg[starLv];
        }
        // hideTransform turned every level text off, so only the one for this star level shows. A
        // starLv past the array's end falls back to slot 0.
        roleLvTX[starLv < roleLvTX.Length ? starLv : 0].gameObject.SetActive(true);
        roleLvTX[starLv < roleLvTX.Length ? starLv : 0].text = lvStr;

        //---------------fightnum
        if (sdata.level >= 1)
        {
            nextfightnum = RoleCostData.self.getRoleFight(roleType, roleI, sdata.level);
        }
        else
        {
            // A role at level 0 shows level 1 in the text, but its fight value is taken at
            // MaxLevel.
            nextfightnum = RoleCostData.self.getRoleFight(roleType, roleI, RoleCostData.self.MaxLevel);
        }

        if (nextfightnum > lastfightnum)
        {
            showfightani = true;
            if (fightUpAni != null)
            {
                fightUpAni.gameObject.SetActive(true);
            }
         }
        else
        {
            showfightani = false;
            if (fightUpAni != null)
            {
                fightUpAni.gameObject.SetActive(false);
            }
        }


        disfightnum = (nextfightnum - lastfightnum) / 50;

        // Stops the running pulse and resets the scale so a new pulse starts from 1.
        if (tweenfightani != null)
        {
            tweenfightani.Kill(false);
            tweenfightani = null;
        }
        if (fightNum != null)
        {
            fightNum.transform.localScale = new Vector3(1, 1, 1);
        }

        if (fightLineAni != null)
        {
            fightLineAni.gameObject.SetActive(true);
            StartCoroutine(showFightLineAni());
        }
    }
    IEnumerator showFightLineAni()
    {
        yield return new WaitForSeconds(0.5f);
        fightLineAni.gameObject.SetActive(false);
    }

    void hideTransform()
    {
        for (int i = 0; i < roleLvTX.Length; i++)
        {
            roleLvTX[i].gameObject.SetActive(false);
        }
    }
    void showFightAni()
    {
        // With last 1000, next 2000 and step 20, 1980 is shown after 49 frames. The 50th frame
        // lands on 2000 with a gap of 0, which is under 20, so it snaps and pulses. A drop works
        // the same with a negative step, since both sides compare absolute values.
        if (lastfightnum != nextfightnum)
        {
            lastfightnum+=disfightnum;
            
            if(Mathf.Abs(nextfightnum-lastfightnum)<Mathf.Abs(disfightnum)||disfightnum==0)
            {
                lastfightnum=nextfightnum;

                if (showfightani&&fightNum!=null)
                {
                    // The pulse runs 1.2, back to 1, then 1.1, back to 1, each taking 0.2 s. Each
                    // stage stores itself in tweenfightani so showSort can kill whichever one is
                    // running.
                    tweenfightani=fightNum.transform.DOScale(1.2f,0.2f).OnComplete(()=>{
						tweenfightani=fightNum.transform.DOScale(1f,0.2f).OnComplete(()=>{
							tweenfightani=fightNum.transform.DOScale(1.1f,0.2f).OnComplete(()=>{
								tweenfightani=fightNum.transform.DOScale(1f,0.2f).OnComplete(()=>{});	
							});	
						});
					});
                }
            }
            if (fightNum != null)
            {
                fightNum.setNumber(lastfightnum);
            }
        }
    }
//-----------------------------

}
