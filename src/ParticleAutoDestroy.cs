/*
 * Checks every 0.25 s whether the attached ParticleSystem, children included, has stopped. It then
 * either deactivates TargetObj, or this object when none is set, or passes it to
 * Pool.SetRecycleOrDestroy, and stops checking.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]

public class ParticleAutoDestroy : MonoBehaviour
{
    public GameObject TargetObj;
    public bool isOnlyHide;
    ParticleSystem ThisParticleSystem;
    /// <summary>
    /// Start launches the first check; later re-enables restart it because deactivation stopped the
    /// coroutine.
    /// </summary>
    bool isStarted=false;

    void Awake()
    {
        ThisParticleSystem = GetComponent<ParticleSystem>();
    }

    void OnEnable()
    {
        if (isStarted)
        {
            StartCoroutine(CheckIfAlive());
        }
    }

    void Start()
    {
        isStarted = true;
        StartCoroutine(CheckIfAlive());
    }
    /// <summary>
    /// Static, so every instance shares one wait object instead of allocating one per loop; the
    /// object can linger up to 0.25 s after its particles end.
    /// </summary>
    static WaitForSeconds checkCdWFS = new WaitForSeconds(0.25f);
    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return checkCdWFS;

            if (!ThisParticleSystem.IsAlive(true))
           {
                if (isOnlyHide)
                {
                    if (TargetObj == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        TargetObj.SetActive(false);
                    }
                }
                else
                {
                    if (TargetObj == null)
                    {
                        Pool.SetRecycleOrDestroy(gameObject);
                    }
                    else
                    {
                        Pool.SetRecycleOrDestroy(TargetObj);
                    }
                }
                break;
            }
        }
    }
}
