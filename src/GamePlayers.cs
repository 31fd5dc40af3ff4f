/*
 * Sets itself as the static self, keeps its GameObject across scene loads, and exposes the Player,
 * FollowT and FollowC arrays.
 */
using UnityEngine;

public class GamePlayers : MonoBehaviour
{
    public static GamePlayers self;

    public Player[] players;
    public FollowT[] followTs;
    public FollowC[] followCs;

    void Awake()
    {
        self = this;
        DontDestroyOnLoad(gameObject);
    }
}
