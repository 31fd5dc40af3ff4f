/*
 * Moves a pooled projectile forward with acceleration and applies damage once on contact. Awake
 * picks the target layer mask, and OnEnable resets speed, lifetime and damage. Update then handles
 * expiry, hit detection and movement every frame. Player bullets do not raycast; they hit the
 * player's current auto-attack target once close enough along z. Other bullets raycast over the
 * current frame's step. Every hit, expiry or wall contact returns the bullet through
 * Pool.SetRecycleOrDestroy.
 */
using UnityEngine;

//没有碰撞框的 直线飞行的子弹，用于 远程攻击的实例化子弹
public class FlyBullet0 : Bullet
{
    public int Damage;
    public int DamageAddWithLevel;

    public float moveSpeed;         //子弹飞行速度
    public float acceleration;      //子弹飞行加速度
    public Transform spriteTF;
    public  GameObject DeadEffect;
    private Transform myTF;

    public bool isAutoDestroy;
    private bool isCirticl;
    [KV.VisibilityWithBool("isAutoDestroy", true)]
    public float autoDestroyDelayTime;
    private float curAutoDestroyDelayTime;

    private float curMoveSpeed;
    private int curAttack;

    private LayerMask curLayMask;

    private Vector3 DestroyV3;

    private Biont HitBiont;
    
    private RaycastHit Hit;
    private Transform HitTF;
    void Awake()
    {
        SetCheckTargetLayerMask();

        // Player and follower bullets look for enemies, and enemy bullets look for the player's
        // layer. Any other selfType leaves the mask at its default.
        if (selfType == Bullet.SelfType.Player || selfType == Bullet.SelfType.FollowT || selfType == Bullet.SelfType.FollowC)
        {
            curLayMask = Data.self.enemyLayerMask;
        }
        else if (selfType == Bullet.SelfType.Enemy)
        {
            curLayMask = Data.self.playerLayerMask;
        }
    }

    void Start()
    {
        myTF = transform;
    }

    void OnEnable()
    {
        // Lifetime is stored as an absolute deadline in Tool.time, so a 2-second delay enabled at
        // time 10 expires at 12.
        curAutoDestroyDelayTime = autoDestroyDelayTime + Tool.time;
        curMoveSpeed = moveSpeed;

        if (selfType == SelfType.Player)
        {
            // Player damage is the player's attack times a random factor between the character's
            // min and max damage percent. A roll above the base attack marks the hit as critical.
            curAttack =
                (int)
                    Random.Range(Player.self.curAttack * Data.self.PlayerPropertys[Data.self.curPlayerI].MinDamagePercent,
                        Player.self.curAttack * Data.self.PlayerPropertys[Data.self.curPlayerI].MaxDamagePercent);
            isCirticl = curAttack > Player.self.curAttack;
            
            DestroyV3 = -new Vector3(0, 0, 10);
        }
        else
        {
            // Non-player damage grows with chapter level: Damage 10 and DamageAddWithLevel 2 at
            // level 3 give 16.
            curAttack = Damage + DamageAddWithLevel * Data.self.GetChapterLv();
            isCirticl = false;

            DestroyV3 = new Vector3(0, 0, 10);
        }
    }

    void Update()
    {

        // Leaving the camera view recycles the bullet, just as reaching the deadline does.
        if (curAutoDestroyDelayTime <= Tool.time || !CameraMgr.self.IsInCameraView(myTF.position))
        {
            Pool.SetRecycleOrDestroy(gameObject);
        }

        if (selfType == Bullet.SelfType.Player)
        {
            if (Player.self.AutoAttackEnemy != null)
            {
                Vector3 selfPos = myTF.position;
                // The bullet hits when its remaining z gap to the target's shoot point fits within
                // this frame's step. It also hits when the target's body lies within the player's
                // width of the player, so a target standing next to the player is hit at once.
                if (Mathf.Abs(selfPos.z - Player.self.AutoAttackEnemy.GetShootTarPos().z) <= curMoveSpeed*Tool.deltaTime || IsFront())
                {
                    if (!Player.self.AutoAttackEnemy.isDead)
                    {
                        // An invincible Monster3 or BossFly absorbs the bullet without taking
                        // damage. Any other invincible target lets the bullet fly on.
                        if (Player.self.AutoAttackEnemy.BeInvincible)
                        {
                            if (Player.self.AutoAttackEnemy.GetComponent<Monster3>() != null ||
                                Player.self.AutoAttackEnemy.GetComponent<BossFly>() != null)
                            {
                                Player.self.SetAddAngle();
                                if (DeadEffect)
                                {
                                    Data.self.objectPool.SetSpawn(DeadEffect, Player.self.AutoAttackEnemy.GetShootTarPos(), Quaternion.identity, null);
                                }
                                Pool.SetRecycleOrDestroy(gameObject);
                            }
                        }
                        else
                        {
                            // Player bullets deal Red damage and spawn the death effect at the
                            // target's shoot point rather than at the bullet.
                            Player.self.AutoAttackEnemy.SetReceiveAttack(curAttack, Vector3.zero, isCirticl, HurtType.Red);
                            Player.self.SetAddAngle();
                            if (DeadEffect)
                            {
                                Data.self.objectPool.SetSpawn(DeadEffect, Player.self.AutoAttackEnemy.GetShootTarPos(), Quaternion.identity, null);
                            }
                            Pool.SetRecycleOrDestroy(gameObject);
                        }
                    }
                }
            }
        }
        else if(Physics.Raycast(myTF.position, myTF.forward, out Hit, curMoveSpeed * Tool.deltaTime, curLayMask))
        {
            // The ray length equals this frame's travel distance, so the hit test spans the same
            // step the bullet is about to move. A collider on curLayMask that is not on
            // attackTargetLayer counts as a wall.
            HitTF = Hit.transform;
            if (HitTF.gameObject.layer == attackTargetLayer)
            {
                HitBiont = HitTF.gameObject.GetComponent<Biont>();
                HitBiont.SetReceiveAttack(curAttack, Vector3.zero, isCirticl, HurtType.Red);
                if (DeadEffect)
                {
                    Data.self.objectPool.SetSpawn(DeadEffect, myTF.position, Quaternion.identity, null);
                }
                    
                Pool.SetRecycleOrDestroy(gameObject);
            }
            else
            {
                //子弹撞墙
                Pool.SetRecycleOrDestroy(gameObject);
            }
        }
        // The move uses the speed before this frame's acceleration is added.
        transform.Translate(Vector3.forward * curMoveSpeed * Tool.deltaTime);
        curMoveSpeed += Tool.deltaTime * acceleration;
    }

    private bool IsFront()
    {
        return Mathf.Abs(Player.self.AutoAttackEnemy.bodyCenterV3.z - Player.self.bodyCenterV3.z) <= Player.self.myTFWidth;
    }

    /// <summary>
    /// Rotates only the sprite child, so the root's flight direction is unchanged. OnDisable clears
    /// the rotation so a reused bullet starts unrotated.
    /// </summary>
    public void setAngle(Vector3 spriteAngle)
    {
        if (spriteTF)
        {
            spriteTF.localRotation = Quaternion.Euler(spriteAngle);
        }
    }

    void OnDisable()
    {
        if (spriteTF)
        {
            spriteTF.localRotation = Quaternion.Euler(Vector3.zero);
        }
    }
}
