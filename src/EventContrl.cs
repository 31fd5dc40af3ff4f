/*
 * Exposes a static instance and hides its object while a payment is in progress.
 */
using UnityEngine;

public class EventContrl : MonoBehaviour
{
    public static EventContrl self;

    void Start()
    {
        self = this;
    }

    void Update()
    {
		if (Payment.self.isPaying)
		{
			gameObject.SetActive(false);
		}
    }


}
