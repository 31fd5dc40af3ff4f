/*
 * Moves this object downward every frame. When it touches the scene layer while a player exists,
 * it replaces that player in place with the character mapped to the selected chapter, updates the
 * Data indices, camera, follower and skill cooldowns, and then recycles itself.
 */
using UnityEngine;

public class CreatNewPlayer : MonoBehaviour
{
    public GameObject DeadEffect;
    public ChapterNewPlayer[] chapterNewPlayer;
    public float MoveSpeed;
    Transform MyTF;
    void Awake()
    {
        MyTF = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along local negative Y, scaled by MoveSpeed and Tool.deltaTime.
        MyTF.Translate(MoveSpeed * -Vector3.up * Tool.deltaTime);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Data.self.sceneLayer)
        {
            if (Player.self != null)
            {
                CameraMgr.self.shakeScreen(ShakeType.shakeType1);
                // The position is captured before Destroy so the effect and the replacement appear
                // where the old player stood.
                Vector3 p = Player.self.transform.position;
                Destroy(Player.self.gameObject);
                Data.self.objectPool.SetSpawn(DeadEffect, p, Quaternion.identity, null, true);
                Instantiate(GamePlayers.self.players[getPlayerId()], p, Quaternion.identity);
                Player.self.IsShiYong = true;
                // The previous index is saved before curPlayerI is overwritten.
                Data.self.tryLastPlayerI = Data.self.curPlayerI;
                Data.self.curPlayerI = getPlayerId();
                CameraMgr.self.SetFollowTarget(Player.self.transform);
                FollowC.self.setPlayerself(Player.self);
                if (GamePanel.self)
                {
                    GamePanel.self.GetSkillCD();
                }
                Pool.SetRecycleOrDestroy(gameObject);
                Player.self.SetTryAudioClip();
            }
        }
    }
    /// <summary>
    /// Returns playerI of the first entry whose chapterI equals the selected chapter, or 0 if none
    /// match; e.g. entries {2→5}: chapter 2 gives 5, chapter 3 gives 0.
    /// </summary>
    int getPlayerId()
    {
        for (int i = 0; i < chapterNewPlayer.Length; i++)
        {
            if (Data.self.selectChapterI == chapterNewPlayer[i].chapterI)
            {
                return chapterNewPlayer[i].playerI;
            }
        }
        return 0;
    }
    [System.Serializable]
    public class ChapterNewPlayer
    {
        public int chapterI, playerI;
    }
}
