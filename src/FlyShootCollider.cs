/*
 * When any collider enters, this enables the fly-shoot model, puts it in Fly_Start and deactivates
 * this trigger so it fires once.
 */
using UnityEngine;

public class FlyShootCollider : MonoBehaviour
{
    public FlyShootModel flyShootModel;
    void OnEnable()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        //开飞行射击1s后进侧摇平移
        flyShootModel.gameObject.SetActive(true);
        flyShootModel.SetFlyModel(FlyModelState.Fly_Start);
        gameObject.SetActive(false);
    }
}
