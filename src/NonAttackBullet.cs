/*
 * Moves a bullet straight along its local z at MoveSpeed. It deals no damage; on touching scene
 * geometry it spawns DestroyObj and plays DeadAudioClip before recycling, and it also recycles
 * once the game is won.
 */
using UnityEngine;

public class NonAttackBullet : MonoBehaviour {

    public AudioClip DeadAudioClip;
    public GameObject DestroyObj;
    public float MoveSpeed;
    Transform thisTF;

    private void Awake()
    {
        thisTF = transform;
    }

    void Update () {
        if (Data.self.isGameWin)
        {
            Pool.SetRecycleOrDestroy(gameObject);
        }
        transform.Translate(Vector3.forward * MoveSpeed * Tool.deltaTime);
	}
    private void OnTriggerEnter(Collider other)
    {
        // Compares against a single layer index, so sceneLayer must hold a layer number and not a
        // mask.
        if(other.gameObject.layer == Data.self.sceneLayer)
        {
            Data.self.objectPool.SetSpawn(DestroyObj, thisTF.position, Quaternion.identity);
            Data.self.SetPlayEffectAC(DeadAudioClip);
            Pool.SetRecycleOrDestroy(gameObject);
        }
    }
}
