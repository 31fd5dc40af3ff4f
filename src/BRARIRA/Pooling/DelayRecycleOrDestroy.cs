/*
 * Each time the object is enabled, sets a deadline delayTime seconds ahead; once Time.time reaches
 * it, Update hands the object to Pool.SetRecycleOrDestroy.
 */
using UnityEngine;

namespace BRARIRA.Pooling
{
    public class DelayRecycleOrDestroy : MonoBehaviour
    {
        public float delayTime = 0;
        private float curDelayTime = 0;

        void OnEnable()
        {
            curDelayTime = delayTime + Time.time;

        }

        void Update()
        {
            if (curDelayTime <= Time.time)
            {
                global::Pool.SetRecycleOrDestroy(gameObject);
            }
        }
    }
}
