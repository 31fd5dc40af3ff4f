using UnityEngine;

public enum DialogPath{
	/// <summary>
	/// Path_Null 0 is also what an unset field holds.
	/// </summary>
	Path_Null = 0,				//空
	Path_ChapterStart = 1,		//关卡开始		根据关卡ID找到对应剧情内容
	Path_ChapterEnd = 2,		//关卡结束		根据关卡ID找到对应剧情内容
	Path_LJProvocation = 3,		//律师挑衅		
	Path_FlySky=4,				//机械老鹰空中
	Path_LJEscape = 5,			//律师逃跑
	Path_LJAppear = 6,			//律师出场
	Path_FlyMoveTeach = 7,		//老鹰引导
	Path_EndLessStart = 8,		//无尽模式引导
}
