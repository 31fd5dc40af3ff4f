/*
 * Each frame, moves the object forward along its local axis at FollowT's current skillattackspeed,
 * scaled by Tool.deltaTime.
 */
using UnityEngine;

public class FollowTBullet : MonoBehaviour
{

    private Vector3 tarpos;
    private bool isgetpos;
    void Start()
    {

    }

    void OnEnable()
    {

    }
    void Update()
    {
        float speed = FollowT.self.skillattackspeed;
        transform.Translate(Vector3.forward * speed * Tool.deltaTime);


    }

    void onDisable()
    {

    }
}
