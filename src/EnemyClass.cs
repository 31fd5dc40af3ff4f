using UnityEngine;

[System.Serializable]
public class EnemyClass {
	//the animal type or boss gameObject or flyEnemy
	public GameObject Obj;
	//if is special,will use to judge special animal resuce
	public bool isSpecialEnemy;
	public bool isDeadCreat;
	
	[KV.VisibilityWithBoolAttribute("isDeadCreat",false)]
	public float NextTime;
	
	//enemy go out form left ? Right ?
	public bool IsLeft;
	
	/// <summary>
	/// Spawn placement relative to the view; the default is 1.
	/// </summary>
	public float CreatPositionOfView = 1;
	
	public EnemyComeType CurEnemyComeType;
}
