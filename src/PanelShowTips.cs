/*
 * Hosts pooled tip and animation objects, spawned as its children at rectTrans's anchored position
 * with z set to 0. Each spawned object is tracked in specialAniList and recycled by its own finish
 * callback. Update also recycles any object whose parent has gone inactive and hides the host once
 * the list is empty. HideAll recycles everything at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class PanelShowTips : MonoBehaviour {
    /// <summary>
    /// 特殊动画处理；
    /// 长时间动画，玩家切出；
    /// </summary>
    public RectTransform rectTrans;

    public GameObject showRoleUpLvAni;
    public GameObject showWordTips;
    public GameObject flowerChangePropAni;

    /// <summary>
    /// Objects currently on screen; the host stays active while this list has entries.
    /// </summary>
    List<GameObject> specialAniList = new List<GameObject>();

    void Update() {
        checkRoleUpLvAni();
    }
    public void ShowRoleUpLvAni() {
        GameObject ani = Data.self.uiPool.SetSpawn(showRoleUpLvAni, Vector3.zero, Quaternion.identity, transform);
        ani.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(rectTrans.anchoredPosition3D.x, rectTrans.anchoredPosition3D.y, 0);
        specialAniList.Add(ani);
        gameObject.SetActive(true);
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Ani);

        // The finish callback both unlists and recycles the object, so it is never kept after it
        // ends.
        ani.GetComponent<ShowTips>().CheckAni(()=> {
            specialAniList.Remove(ani);
            Pool.SetRecycleOrDestroy(ani);
        });
    }

    public void ShowFlowerChangePropAni() {
        GameObject ani = Data.self.uiPool.SetSpawn(flowerChangePropAni, Vector3.zero, Quaternion.identity, transform);
        ani.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(rectTrans.anchoredPosition3D.x, rectTrans.anchoredPosition3D.y, 0);
        specialAniList.Add(ani);
        gameObject.SetActive(true);
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_UpLV_Ani);

        ani.GetComponent<ShowTips>().CheckAni(()=> {
            specialAniList.Remove(ani);
            Pool.SetRecycleOrDestroy(ani);
        });
    }
    public void ShowWordTips(string word) {
        GameObject go = Data.self.uiPool.SetSpawn(showWordTips, Vector3.zero, Quaternion.identity, transform);
        go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(rectTrans.anchoredPosition3D.x, rectTrans.anchoredPosition3D.y, 0);
        specialAniList.Add(go);
        gameObject.SetActive(true);
        // ShowWordTips receives the same unlist-and-recycle callback as the animations.
        go.GetComponent<ShowWordTips>().ShowWordTip(word, () =>
        {
            specialAniList.Remove(go);
            Pool.SetRecycleOrDestroy(go);
        });
    }
    void checkRoleUpLvAni() {
        // Walking backwards keeps indices valid while items are removed.
        for (int i = specialAniList.Count - 1; i >= 0; i--) {
            GameObject go = specialAniList[i];
            if (!go.transform.parent.gameObject.activeSelf) {
                specialAniList.Remove(go);
                Pool.SetRecycleOrDestroy(go);
            }
        }
        // Hiding the host stops Update until one of the Show methods reactivates it.
        if (specialAniList.Count <= 0) {
            gameObject.SetActive(false);
        }
    }
    public void HideAll() {
        // Empties the list in reverse order and recycles every item, whether or not its animation
        // has finished.
        for (int i = specialAniList.Count - 1; i >= 0; i--) {
            GameObject go = specialAniList[i];
            specialAniList.Remove(go);
            Pool.SetRecycleOrDestroy(go);
        }
        if (specialAniList.Count <= 0) {
            gameObject.SetActive(false);
        }
    }
}
