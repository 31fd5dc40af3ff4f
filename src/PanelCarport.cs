/*
 * A persistent singleton that switches the garage scene between its tank and plane setups and
 * drives the garage camera through CameraChange. A normal move shows the requested garage at once
 * and turns on camera rotation. A quick move hides both garages; when the camera's move finishes,
 * it flips carportType to the other garage, shows it and runs the caller's callback.
 */
using UnityEngine;
using System;

public class PanelCarport : MonoBehaviour {
    public static PanelCarport self;
    public CameraChange camerachange;
    /**车库摄像机位置  0为坦克  1为飞机*/
    public CarportRoles tankCarport;
    public CarportRoles planeCarport;

    /**车库动画  0为坦克  1为飞机*/
    public GameObject tankAni;
    public GameObject planeAni;
    public GameObject tank7Ani;
    public GameObject ShakeCamera;      //震动摄像头（切换界面震动）
    [NonSerialized]
    public int carportType;   //车库类型

    static private Action ko;

    void Awake() {
        self = this;
        // Keeps this object, and so self, alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable() {
        ShakeCamera.SetActive(false);
    }


    /// <summary>
    /// 车库摄像机移动
    /// </summary>
    /// <param name="type">镜头移动类型(NOMAL:弧线时的运动缓速，QUICK为快速运动)</param>
    /// <param name="carporttype">（0为坦克  1为飞机）</param>
    public void setCameraMoveChange(CameraMoveType type, int carporttype, Action endAction) {
        camerachange.setCameraMoveChange(type);
        if (type == CameraMoveType.QUICK) {
            hideCarport();
            camerachange.setMoveAction(() => {
                hideCarport();
                /**两个车库界面递归，使镜头再次移动，现实坦克、飞机导航界面*/
                carportType = carportType == 0 ? 1 : 0;
                ShowCarport();
                if (endAction != null) {
                    endAction();
                }
            });
        }
        // default(CameraMoveType) is the enum's zero value, so a zero-valued type also takes this
        // branch.
        if (type == CameraMoveType.NOMAL || type == default(CameraMoveType)) {
            hideCarport();
            carportType = carporttype;
            ShowCarport();
            // Only this branch turns on rotation through SetRoundSelf.
            camerachange.SetRoundSelf(true);
        }
    }

    /// <summary>
    /// A carportType other than 0 or 1 leaves both garages hidden.
    /// </summary>
    private void ShowCarport() {
        if (carportType == 0) {
            tankCarport.gameObject.SetActive(true);
            tankAni.SetActive(true);
        } else if (carportType == 1) {
            planeCarport.gameObject.SetActive(true);
            planeAni.SetActive(true);
        }
    }

    private void hideCarport() {
        tankCarport.gameObject.SetActive(false);
        planeCarport.gameObject.SetActive(false);
        tankAni.SetActive(false);
        planeAni.SetActive(false);
    }

    /**进空战界面的车库弧线运动*/
    public void changeRoleType() {
        // Its completion action is empty, so both garages stay hidden after this move.
        hideCarport();
        camerachange.setCameraMoveChange(CameraMoveType.QUICK);
        camerachange.setMoveAction(() => {
        });
    }

}
