/*
 * Fires one pooled bullet from the parent Enemy's shootpoint each time this object is enabled, so
 * toggling it active fires a shot.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour {

    int curNum;
    public GameObject bullet;
    protected Enemy enemy;
    void Awake() {

        enemy = GetComponentInParent<Enemy>();
    }
    void OnEnable()
    {
        
        GameObject obj = Data.self.objectPool.SetSpawn(bullet, enemy.shootpoint.transform.position, Quaternion.identity); 
       
        obj.SetActive(true);
    }
    void Update()
    {

    }
}
