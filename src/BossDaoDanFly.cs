/*
 * Flies a boss missile that first tilts on x over rotateTm, then moves forward with growing speed.
 * The first time it leaves the camera view, it marks the player's current spot and records it.
 * DelayCreatBoom seconds after activation, independent of the flight, it drops hongYangPing from
 * 100 units above that spot and deactivates itself.
 */
using DG.Tweening;
using UnityEngine;

public class BossDaoDanFly : MonoBehaviour {
    public float DeviationNum;
    public float rotateTm;
    public float moveSpeed;
    public float acceleration;
    public float DelayCreatBoom;
    public GameObject hongYangPing;
    public GameObject hongYangSign;

    bool isCreatSign;
    bool isCanFly;
    float curMoveSpeed;
    Vector3 dropPos;
    Transform myTF;


    void Awake() {
        myTF = transform;
    }

    void OnEnable() {
        isCanFly = false;
        isCreatSign = false;
        curMoveSpeed = moveSpeed;
        // Forward movement in Update waits for this tween to finish.
        myTF.DORotate(myTF.eulerAngles + new Vector3(DeviationNum, 0, 0), rotateTm).OnComplete(delegate () {
            isCanFly = true;
        });      
        Tool.SetCoroutine(this, delegate () {
            Data.self.objectPool.SetSpawn(hongYangPing, dropPos + new Vector3(0, 100, 0), Quaternion.identity);
            this.gameObject.SetActive(false);
        }, DelayCreatBoom);
    }


    void Update() {
        if (isCanFly) {
            myTF.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);
            curMoveSpeed += Tool.deltaTime * acceleration;
            if (!CameraMgr.self.IsInCameraView2(myTF.position) && !isCreatSign) {
                isCreatSign = true;
                Data.self.objectPool.SetSpawn(hongYangSign, Player.self.myTF.position, Quaternion.identity);
                dropPos = Player.self.myTF.position;
            }
        }
    }

    /// <summary>
    /// The tilt adds to the current angles, so resetting them here keeps each pooled reuse starting
    /// from the same orientation.
    /// </summary>
    void OnDisable() {
        myTF.eulerAngles = Vector3.zero;
    }
}
