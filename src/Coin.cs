/*
 * Runs a pickup coin. CoinExplode throws the coin up and forward or back along z, and once the z
 * move ends the coin sinks along its local down axis, speeding up as it goes. If the player's
 * layer touches the coin first, it adds 1 coin for silver or 3 for gold, plays its sound and
 * deactivates. OnEnable resets every flag and records the spawn position, so a pooled coin can be
 * reused. Update also counts a wait that starts at the throw and hides the coin once WaitForMoveTm
 * has passed. Nothing in Update runs while Player.self is unset.
 */
using UnityEngine;
using DG.Tweening;

public class Coin : MonoBehaviour
{
    public CoinEnum _coinEnum;

    public enum CoinEnum
    {
        GoldCoin,
        SilverCoin
    }

    private Transform ThisTF;
    public AudioClip coinAC;
    public float MoveTm = 1;//运动总时间,上升以及下降各一半

    public bool IsCanCoinMove = false; //是否可以移动金币

    private bool isDestroy = false; //是否销毁

    public float ExplodeRadiusMin;
    public float ExplodeRadiusMax;
    public float ExplodeHighMin;
    public float ExplodeHighMax;
    public float WaitForMoveTm;     //爆炸之后停留的时间，超时后金币消失
    public float MoveSpeed;
    public float acceleration;      //加速度
    private float curMoveSpeed;     //当前移动速度
    Vector3 tarPos;


    void Awake()
    {
        ThisTF = transform;
    }
    void OnEnable()
    {
        IsCanCoinMove = false;
        stayForMove = false;
        isDestroy = false;

        // The fall half of the throw tweens y back to this height, so the coin lands level with
        // where it was spawned.
        tarPos = ThisTF.position;
        curMoveSpeed = MoveSpeed;
    }


    float tempWaitTm;
    [System.NonSerialized]
    public bool stayForMove = false;         //是否等待一段时间
    void Update()
    {
        if (!Player.self)
            return;

        if (isDestroy)
        {
            gameObject.SetActive(false);
            return;
        }

        // The check comes before the increment. With WaitForMoveTm 2, the destroy flag is set on
        // the first frame whose accumulated time is already 2 or more, and the coin goes inactive
        // on the frame after that.
        if (stayForMove)
        {
            if (tempWaitTm >= WaitForMoveTm)
            {
                isDestroy = true;
                stayForMove = false;
            }
            tempWaitTm += Tool.deltaTime;
        }

        if (IsCanCoinMove)
        {
            // Speed rises linearly: with MoveSpeed 2 and acceleration 4, the coin is moving at 4
            // units per second after half a second of sinking.
            ThisTF.Translate(-Vector3.up * curMoveSpeed * Tool.deltaTime);
            curMoveSpeed += Tool.deltaTime * acceleration;
        }
    }

    void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.layer == Data.self.playerLayer)
        {
            if (_coinEnum == CoinEnum.SilverCoin)
            {
                Player.self.SetAddCoin(1);
            }
            else
            {
                Player.self.SetAddCoin(3);
            }
            Data.self.SetPlayEffectAC(coinAC, 0.8F);

            gameObject.SetActive(false);
        }
    }

    public void CoinExplode()

    {
        // With int arguments Random.Range returns 0 to 99, so the test against 50 splits the two
        // sides evenly.
        float CoinTempFloat = UnityEngine.Random.Range(0, 100);
        float TargetZ;

        if (CoinTempFloat >= 50)
        {
            TargetZ = UnityEngine.Random.Range(ThisTF.position.z + ExplodeRadiusMin, ThisTF.position.z + ExplodeRadiusMax);
        }
        else
        {
            TargetZ = UnityEngine.Random.Range(ThisTF.position.z - ExplodeRadiusMin, ThisTF.position.z - ExplodeRadiusMax);
        }

        // The lifetime wait starts at the throw itself, so WaitForMoveTm also counts the time
        // spent in the air.
        stayForMove = true;
        tempWaitTm = 0;
        // The y move takes half of MoveTm each way: it rises with OutQuad to a random extra
        // height, then falls with InQuad to tarPos.y. The z move runs for the whole MoveTm in
        // parallel.
        ThisTF.DOMoveY(ThisTF.position.y + UnityEngine.Random.Range(ExplodeHighMin, ExplodeHighMax), MoveTm / 2).SetEase(Ease.OutQuad).OnComplete(delegate()
        {
            ThisTF.DOMoveY(tarPos.y, MoveTm / 2).SetEase(Ease.InQuad);
        });
        ThisTF.DOMoveZ(TargetZ, MoveTm).OnComplete(delegate ()
        {
            // Sinking starts only after the z tween finishes, which is MoveTm after the throw.
            IsCanCoinMove = true;
        });
    }

    /// <summary>
    /// 设置金币移动
    /// </summary>
    public void SetCoinMove()
    {
        if (stayForMove) //如果还在等待中则不用进行下面的逻辑执行
            return;

        IsCanCoinMove = true;
    }
}
