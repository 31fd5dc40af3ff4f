/*
 * Watches the attached ParticleSystem and, once it and all its child systems are no longer alive,
 * acts once and stops watching. It acts on TargetObj when set and on this object otherwise. With
 * isOnlyHide it only deactivates; without it, it passes the object to Pool.SetRecycleOrDestroy.
 */
using UnityEngine;
using System.Collections;

namespace BRARIRA.Pooling
{
    [RequireComponent(typeof(ParticleSystem))]
    public class ParticleAutoRecycleOrDestroy : MonoBehaviour
    {
        public GameObject TargetObj;
        public bool isOnlyHide;
        ParticleSystem ThisParticleSystem;
        /// <summary>
        /// Start launches the first check, so OnEnable skips the first enable. Deactivating the
        /// object stops its coroutines, so each later enable must start a new one.
        /// </summary>
        bool isStarted = false;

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

        IEnumerator CheckIfAlive()
        {
            while (true)
            {
                // Waits one frame before each check, so the first check comes a frame after the
                // start.
                yield return null;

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
                            global::Pool.SetRecycleOrDestroy(gameObject);
                        }
                        else
                        {
                            global::Pool.SetRecycleOrDestroy(TargetObj);
                        }
                    }
                    // Ends the coroutine after acting; only a new OnEnable starts watching again.
                    break;
                }
            }
        }
    }
}
