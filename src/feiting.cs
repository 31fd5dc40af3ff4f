/*
 * A flying carrier that, on enable, rises by flyheight, stores its rotation and faces its target.
 * It then flies along its local back axis each frame. The first time throwpoint is inside the
 * camera view, it spawns monsters monsternum times, throwtime seconds apart, via Invoke. It
 * returns itself to Pool once its tail passes the camera edge on the side it is heading toward.
 */
using UnityEngine;

public class feiting : MonoBehaviour {

    Transform myTF;
    Vector3 bornpoint;
    public float speed;
    public float flyheight;
    public GameObject monsters;
    public Transform throwpoint;
    public Transform tail;
    public int monsternum;
    public float throwtime;
    private int throwednum =0;
    private bool isthrowed;
    private Quaternion selfRotation;
    bool isfaceRight;
	// Use this for initialization
    void Awake()
    {
        myTF = transform;
    }
	void OnEnable () 
    {
        isfaceRight = false;
        throwednum = 0;
        isthrowed = false;
        bornpoint = myTF.position;
        Tool.SetPositionY(myTF, bornpoint.y + flyheight);
        // selfRotation is stored before turnbody so turnbody can tell whether the carrier has
        // already been turned.
        selfRotation = myTF.localRotation;

        turnbody();
	}
	
	// Update is called once per frame
	void Update () {
        myTF.Translate(Vector3.back * speed * Tool.deltaTime);
        // isthrowed limits the throw sequence to one start per enable.
        if (!isthrowed && throwpoint && CameraMgr.self && CameraMgr.self.IsInCameraView(throwpoint.position))
        {
            isthrowed = true;
            ThrowMonsters();
        }

        if (tail && CameraMgr.self)
        {
            // Corner 0's z is the bound when facing left and corner 1's z when facing right, so
            // the carrier is recycled only after fully crossing the view.
            if ((!isfaceRight && tail.position.z < CameraMgr.self.getCornersPos()[0].z) || (isfaceRight && tail.position.z > CameraMgr.self.getCornersPos()[1].z))
            {
	            Pool.SetRecycleOrDestroy(gameObject);
            }

        }
	}
    private void ThrowMonsters()
    {
        // If the game has not started, the sequence stops without spawning. isthrowed stays true,
        // so nothing retries during this enable.
        if (!ChapterMgr.self.GameStart)
        {
            return;
        }
        // Example: monsternum 3 and throwtime 0.5 spawn at 0, 0.5 and 1.0 s, and the fourth call
        // resets the count.
        if (monsters&&throwednum<monsternum)
        {
            throwednum++;
            Data.self.objectPool.SetSpawn(monsters, throwpoint.position, Quaternion.identity);
            Invoke("ThrowMonsters", throwtime);
        }
        else
        {
            throwednum = 0;
            throwednum = 0;
        }
        
        
    }

    protected void turnbody()
    {
        // The same turning rule as SkyEnemy, but the target is always Player.self.
        if (Data.self.isAttackMode && ChapterMgr.self.CurEnemyCreatType == EnemyCreatType.follow)//甩狗模式下玩家死亡直接跳动玩家身后
        {
                Player attackedpos = Player.self;
            if (attackedpos)
            {
                if (attackedpos.myTF.position.z - myTF.position.z <= 0)
                {
                    if (myTF.localRotation.y != selfRotation.y)
                    {
                        myTF.localRotation = selfRotation;
                        isfaceRight = false;
                    }
                }
                else if (myTF.localRotation.y == selfRotation.y)
                {
                    myTF.Rotate(Vector3.up * 180);
                    isfaceRight = true;
                }
            }
        }
    }
}
