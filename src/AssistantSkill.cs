/*
 * Applies a one-shot support effect each time the object is enabled, then switches the object off
 * so a later re-enable triggers it again. The effect kind comes from skillType, and it only acts
 * when selfType is Player, scaling with the player's current level.
 */
using UnityEngine;

public class AssistantSkill : MonoBehaviour
{
    public enum SelfType {
        Player,
        Enemy,
        FollowT,
        FollowC
    }
    public enum SkillType {
        RecoverHpWithMultiple,
        SetDefense,
        SetStun
    }
    public SelfType selfType;
    public SkillType skillType;
    /// <summary> 基礎值 </summary>
    public float baseNum;
    /// <summary> 技能升級增加值 </summary>
    public float addNumWithLevel;
    /// <summary> 護盾承受傷害值 </summary>
    public float ShieldReceiveDamage;
    /// <summary> 技能升級增加值 </summary>
    public float ShieldReceiveDamageAddWithLevel;
    /// <summary>
    /// Last computed effect amount; OnEnable passes it in, and the Player branches of SetSkill
    /// overwrite it before it is used.
    /// </summary>
    private float totalNum;

    void OnEnable()
    {
        SetSkill(skillType, totalNum);
    }
    /// <summary>
    /// 設置輔助技能狀態
    /// </summary>
    private void SetSkill(AssistantSkill.SkillType type, float Num)
    {
        switch (type)
        {
            case SkillType.RecoverHpWithMultiple:
                if (selfType == SelfType.Player)
                {
                    // The heal amount is computed from baseNum and the player's level.
                    totalNum = baseNum + addNumWithLevel * Player.self.curLevel;
                    Player.self.SetRecoverHp(totalNum);
                }
                break;
            case SkillType.SetDefense:
                if (selfType == SelfType.Player)
                {
                    // Uses the same level scaling as healing, e.g. baseNum 10, addNumWithLevel 2
                    // and level 3 give 16.
                    totalNum = baseNum + addNumWithLevel * Player.self.curLevel;
                    float tempf = ShieldReceiveDamage + ShieldReceiveDamageAddWithLevel * Player.self.curLevel;
                }
                break;
        }
        // Runs after every case, including unmatched types, so each enable is a single pulse.
        gameObject.SetActive(false);
    }
}
