/*
 * Holds an IsDisMove flag; its enable and disable handlers do nothing.
 */
using UnityEngine;

public class SetEnemyMoveOrIdle : MonoBehaviour {

    public bool IsDisMove;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
    
}
