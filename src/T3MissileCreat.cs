/*
 * Spawns a missile volley from the object pool and assigns targets. Each Spawn entry is placed at
 * this position plus its offset, rotated by this rotation times CreatRotate, either on enable or
 * after its own delay. When the spawned count equals spawns.Length, SetBulletTarget runs once: it
 * waits skyWaitTm, collects on-screen ground and sky enemies, and calls T3Missile.SetTarget on
 * each missile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class T3MissileCreat : MonoBehaviour {
	
	Transform CreatPointTF;             //产生的坐标

	public Vector3 CreatRotate;                                                                               //旋转角度



	List<GameObject> CreatBullet = new List<GameObject>();          //生成的单枚炸弹
	
	
	public float skyWaitTm;                             //出现敌人前持续的时间

	bool isAlreadSetTarget = false;

	List<Biont> enemyList = new List<Biont>();

	public Spawn[] spawns;

	[System.Serializable]
	public class Spawn {
		public GameObject Objs;
		public float delayTime;
		[System.NonSerialized]
		public float curDelayTime;
		public Vector3 addPointLocalV3;
	}

	void Awake(){
		
		CreatPointTF = transform;
		
	}
	void OnEnable(){
		CreatBullet.Clear();
		isAlreadSetTarget = false;
		// Entries with no delay spawn immediately, and the rest start their countdown here.
		for(int i = 0; i < spawns.Length; i++){
			if(spawns[i].delayTime > 0){
				spawns[i].curDelayTime = spawns[i].delayTime;
			}
			else{
				SetSpawn(spawns,i);
			}
		}
	}
	void SetCheckDelaySpawn(){
		for(int i = 0; i < spawns.Length; i++){
			if(spawns[i].curDelayTime > 0){
				spawns[i].curDelayTime -= Tool.deltaTime;
				if(spawns[i].curDelayTime <= 0){
					SetSpawn(spawns,i);
				}
			}
		}
		// Example: delays of 0, 0.2, 0.4 and 0.6 spawn one missile now and three in later frames.
		// After the fourth, the count is 4, and the flag stops a second coroutine from starting.
		if(CreatBullet.Count == spawns.Length && !isAlreadSetTarget){
			StartCoroutine(SetBulletTarget());
			isAlreadSetTarget = true;
		}
	}
	void SetSpawn(Spawn[] spawns,int index){
		
		GameObject obj = Data.self.objectPool.SetSpawn(spawns[index].Objs,spawns[index].addPointLocalV3 + CreatPointTF.position,CreatPointTF.rotation * Quaternion.Euler(CreatRotate));
		
		
		CreatBullet.Add(obj);
	}
	
	IEnumerator SetBulletTarget(){
		
			yield return new WaitForSeconds(skyWaitTm);
			
			enemyList.Clear();
			
			enemyList.AddRange(Data.self.curGroundEnemyBionts);
			enemyList.AddRange(Data.self.curSkyEnemyBionts);
			// Walks backwards so RemoveAt does not skip the element that shifts into the removed
			// slot.
			for (int i = enemyList.Count - 1; i >= 0; i--) {
				if(!CameraMgr.self.IsInCameraView(enemyList[i].myTF.position)){
					enemyList.RemoveAt(i);
				}
			}
			
			// With no enemies, each missile aims one unit ahead of itself along world Z. With one
			// enemy, all missiles share it. With two, missiles 0-1 and 2-3 split them. With three,
			// missiles 2 and 3 share the third. With more, missile i gets enemy i. The two- and
			// three-enemy cases address missiles 0 to 3.
			switch(enemyList.Count){
		case 0:
			for(int i = 0; i < CreatBullet.Count ; i++){
				
				CreatBullet[i].GetComponent<T3Missile>().SetTarget( CreatBullet[i].transform.position + Vector3.forward,i);
			}
			break;
			
		case 1:
			for(int i = 0; i < CreatBullet.Count ; i++){
				
				CreatBullet[i].GetComponent<T3Missile>().SetTarget(enemyList[0].myTF.position,i);
			}
			break;
			
		case 2:
			
			CreatBullet[0].GetComponent<T3Missile>().SetTarget(enemyList[0].myTF.position,0);
			CreatBullet[1].GetComponent<T3Missile>().SetTarget(enemyList[0].myTF.position,1);
			CreatBullet[2].GetComponent<T3Missile>().SetTarget(enemyList[1].myTF.position,2);
			CreatBullet[3].GetComponent<T3Missile>().SetTarget(enemyList[1].myTF.position,3);
			
			break;
			
		case 3:
			
			CreatBullet[0].GetComponent<T3Missile>().SetTarget(enemyList[0].myTF.position,0);
			CreatBullet[1].GetComponent<T3Missile>().SetTarget(enemyList[1].myTF.position,1);
			CreatBullet[2].GetComponent<T3Missile>().SetTarget(enemyList[2].myTF.position,2);
			CreatBullet[3].GetComponent<T3Missile>().SetTarget(enemyList[2].myTF.position,3);
			
			break;
			
		default:
			for(int i = 0; i < CreatBullet.Count ; i++){
				
				CreatBullet[i].GetComponent<T3Missile>().SetTarget(enemyList[i].myTF.position,i);
			}
			break;
			}
		
	}
	
	void Update(){

		SetCheckDelaySpawn();
	}

}
