/*
 * Destroys its own GameObject after duration seconds (5 by default), using a coroutine started in
 * Start.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroy : MonoBehaviour {
    public float duration = 5;

    void Start() {
        StartCoroutine(delayDestroy());
    }

    IEnumerator delayDestroy() {
        yield return new WaitForSeconds(duration);
        Destroy(gameObject);
    }

    void Update() {

    }
}
