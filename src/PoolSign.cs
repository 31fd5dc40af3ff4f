/*
 * Marks a pooled clone with its container and restores the scale captured in Awake whenever the
 * clone is disabled.
 */
using UnityEngine;

public class PoolSign : MonoBehaviour {
    /// <summary>
    /// 标记属于那个池的对象
    /// </summary>

    public Transform spawnParentTF;
    Vector3 localScale;
    void Awake()
    {
        localScale = transform.localScale;
    }

    void OnDisable()
    {
        transform.localScale = localScale;
    }
}
