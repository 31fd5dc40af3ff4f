using UnityEngine;

public enum ChapterTargetType{
	/// <summary>
	/// Explicit values 0 to 4; an unset field reads as Resuce_Animal.
	/// </summary>
	Resuce_Animal = 0,
	Resuce_Animal_Mode = 1,
	Limit_Time = 2,				//存活时间足够 胜利
	Resuce_Boss = 3,			//击败boss 胜利 （救出动物统计） 
	Reach_End =4,				//到达终点胜利
}
