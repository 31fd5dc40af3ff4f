/*
 * On the first Update after each enable, spawns one bullet 1 unit up and 2 along world z from the
 * parent Biont; the next Update deactivates itself.
 */
using UnityEngine;

public class NormalAttack : MonoBehaviour
{
    private int curNum;
    public GameObject bullet;
    protected Biont biont;
    // Use this for initialization

     void Awake()
    {
        biont = GetComponentInParent<Biont>();
    }
     void OnEnable()
    {
        curNum = 0;
    }
    // Update is called once per frame
     void Update()
    {
        if (curNum < 1)
        {
            Data.self.objectPool.SetSpawn(bullet, biont.myTF.position + new Vector3(0f, 1f, 2f), Quaternion.identity,null,true);
            curNum++;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
