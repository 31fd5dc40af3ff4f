/*
 * Launches the companion fly skill: plays its arrival sound, activates itself and spawns one
 * FlySkillObj per configured entry, placed within the camera's fly area and given that entry's
 * tracking delay.
 */
using System;
using UnityEngine;

public class FollowCFlySkill : MonoBehaviour
{
    [Serializable]
    public class AddFlySkill
    {
        public float CreatPositionOfViewX;
        public float CreatPositionOfViewY;
        public float TrackDelayTime;
    }
    private Transform myTF;
    public FlySkillObj flySkillObj;
    public AddFlySkill[] addFlySkills;
    void Awake()
    {
        myTF = transform;
    }
    public void SetFlySkill()
    {
        SoundEffectMgr.self.SetPlayEffectAC(SoundEffectMgr.self.E_FlySkillCome);
        gameObject.SetActive(true);
        if (addFlySkills.Length > 0)
        {
            for (int i = 0; i < addFlySkills.Length; i++)
            {
                // View fractions map into the area, e.g. y = 2 + 10 × 0.5 = 7 for cameraLimitY 2
                // and cameraYArea 10; the X fraction maps to world z.
                float tempy = FlyShootModel.self.cameraLimitY + FlyShootModel.self.cameraYArea * addFlySkills[i].CreatPositionOfViewY;
                float tempz = FlyShootModel.self.cameraLimitZ + FlyShootModel.self.cameraZArea * addFlySkills[i].CreatPositionOfViewX;
                Vector3 dirpos2 = new Vector3(myTF.position.x, tempy, tempz);
                GameObject go = Data.self.objectPool.SetSpawn(flySkillObj.gameObject, dirpos2, Quaternion.identity, null, true);
                if (go.GetComponent<FlySkillObj>())
                {
                    go.GetComponent<FlySkillObj>().SetInit(addFlySkills[i].TrackDelayTime);
                }
            }
        }
    }
}
