/*
 * On the first trigger contact with a Player on the player layer, and only in chapter 0, ends the
 * move tutorial step. It then schedules the attack tutorial through Tool.SetCoroutine, pointing at
 * the attack button. isCollider limits this to once per enable.
 */
using UnityEngine;

public class Teach : MonoBehaviour
{
    bool isCollider = false;

    void Start()
    {

    }
    void OnEnable()
    {
        isCollider = false;
    }
    void OnTriggerEnter(Collider other)
    {
        if (isCollider)
        {
            return;
        }

        if (other.gameObject.layer == Data.self.playerLayer)
        {
            if (other.GetComponent<Player>() != null)
            {
                SetTeach();
                // Set only after a real player hit, so other contacts leave the trigger armed.
                isCollider = true;
            }
        }
    }

    static System.Action gv;
    void SetTeach()
    {
        if (Data.self.selectChapterI == 0)
        {
            PanelTeach.self.SetEndTeach(TeachEnum.Teach_Move);

            Tool.SetCoroutine(this, () =>
            {
                PanelTeach.OpenPanel(TeachEnum.Teach_Attack, GamePanel.self.attackBtn.transform,Data.self.selectChapterI);
            }, 1, false);
        }
    }
}
