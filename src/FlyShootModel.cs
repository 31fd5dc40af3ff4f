/*
 * Drives the fly-shoot mode as a singleton in self. Enabling it measures the view area of its own
 * camera at the target's depth, which FlyEnemyWaveCreat reads for spawn positions, and hides its
 * camera, background camera, clouds and enemy waves. SetFlyModel moves through the states:
 * Fly_Start raises Data.self.beFlyModel and hands FollowC to fly mode, Fly_Idle shows the fly
 * panel, and Fly_Run activates the enemy waves and clouds. Disabling clears beFlyModel and self,
 * which stops FlyEnemyWave.
 */
using UnityEngine;
using System;

public class FlyShootModel : MonoBehaviour {
    public static FlyShootModel self;
    public FlyModelState curFlyModelState;

    public Transform targetPos;
    public GameObject flyEnemyWave;
    public Camera thisCamera;
    public GameObject brackGround;
    public GameObject flyCloud;
    public GameObject BrackGroundCamera;
    [NonSerialized]
    public float cameraLimitY;
    [NonSerialized]
    public float cameraLimitZ;
    [NonSerialized]
    public float cameraYArea;
    [NonSerialized]
    public float cameraZArea;
    [NonSerialized]
    public bool BeInFlyShootModelOver = false;
    [NonSerialized]
    //跟随相机的Deepth
    public float cameraDeepth;

    private Transform cameraTF;
    private Vector3 initCameraV3;
    private float moveSpeed;

    public GameObject TeachCamera;

    void Awake()
    {
        self = this;

        // Falls back to a child named BrackGroundCamera when none is assigned.
        if (BrackGroundCamera == null)
            BrackGroundCamera = transform.FindChild("BrackGroundCamera").gameObject;

        cameraTF = thisCamera.transform;
        initCameraV3 = thisCamera.transform.position;
    }

    void OnEnable()
    {
        self = this;
        SetCameraArea();
        
        thisCamera.gameObject.SetActive(false);
        BrackGroundCamera.SetActive(false);
        flyEnemyWave.SetActive(false);
        BeInFlyShootModelOver = false;
        flyCloud.SetActive(false);
        // The x distance from this camera to targetPos, measured at enable time.
        cameraDeepth = thisCamera.transform.position.x - targetPos.position.x;

        if (TeachCamera)
        {
            TeachCamera.SetActive(false);
        }
    }
    void OnDisable()
    {
        if (Data.self)
        {
            Data.self.beFlyModel = false;
        }
        self = null;
    }
    void SetCameraArea()
    {
        // Corners are taken at the x distance between camera and target. Corner 2 gives the base y
        // and z; the spans are corner 0 minus corner 2 in y and corner 1 minus corner 0 in z, so
        // base y -5 and corner 0 y 5 give cameraYArea 10.
        Vector3[] area = Tool.GetCorners(thisCamera, Mathf.Abs(targetPos.position.x - thisCamera.transform.position.x));
        cameraLimitY = area[2].y;
        cameraLimitZ = area[2].z;
        cameraYArea = area[0].y - area[2].y;
        cameraZArea = area[1].z - area[0].z;
        
    }

	// Update is called once per frame
	void Update () 
    {
        if(!Data.self.beFlyModel)
            return;
        // Opens the escape dialog once, after FollowC reports its fly animation is finished;
        // BeInFlyShootModelOver keeps it from reopening until the next enable.
        if (!BeInFlyShootModelOver && FollowC.self.BeInFlyModelAni&&FollowC.self.beChangeFlyAniOver)
        {
            BeInFlyShootModelOver = true;
            PanelStoryDialog.OpenPanel(Data.self.selectChapterI, DialogPath.Path_LJEscape);
        }

        UpdateBrackGround();
	}

    public void SetFlyModel(FlyModelState state)
    {
        curFlyModelState = state;
        switch (state)
        {
            case FlyModelState.Fly_Start:
                SetFlyStart();
                break;
            case FlyModelState.Fly_Idle:
                if (GamePanel.self)
                {
                    GamePanel.self.flyShootPanel.SetActive(true);
                }
                if (GamePanel.self)
                {
                    GamePanel.self.playerSkillBtn[2].gameObject.SetActive(false);
                }
                break;
            case FlyModelState.Fly_Run:
                // Fly_Run goes through the static instance, and the enemy waves are activated only
                // if not already active.
                self.SetFlyRun();
                flyCloud.SetActive(true);
                break;
            case FlyModelState.Fly_End:
                break;
        }
    }
    void SetFlyStart()
    {
        Data.self.beFlyModel = true;
        if (GamePanel.self)
        {
            GamePanel.self.flyShootPanel.gameObject.SetActive(false);
        }
        if (GamePanel.self)
        {
            GamePanel.self.nomalPanel.gameObject.SetActive(false);
        }
        FollowC.self.SetFlyModel(this,true);
    }
    public void SetFlyRun()
    { 
        if(!flyEnemyWave.activeSelf)
        flyEnemyWave.SetActive(true);
        FollowC.self.SetFlyControl(true);
        Data.self.beBtnDisable = false;
    }
    public void SetChangeFlyBackGround()
    {
        // Swaps rendering from the main CameraMgr camera to this mode's camera, shows the
        // background and hides the player object.
        thisCamera.gameObject.SetActive(true);
        CameraMgr.self.thisCamera.gameObject.SetActive(false);
        brackGround.SetActive(true);
        Player.self.gameObject.SetActive(false);

        SoundEffectMgr.self.SetPlayBgAC(SoundEffectMgr.self.m_BG_Sky);
    }
    void UpdateBrackGround()
    {
        if (curFlyModelState == FlyModelState.Fly_Run)
        {
                
        }
    }
   
   
}
