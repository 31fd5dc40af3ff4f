/*
 * Counts nested pauses. Each SetPause(true) adds one and zeroes Time.timeScale, and each
 * SetPause(false) removes one, restoring the normal scale only when the count reaches zero. So two
 * pauses and one resume stay paused.
 */
using UnityEngine;

public static class TimeScale
{

	static int pauseNum;
	private static float normalTimeScale = 1f;		//设置游戏进度的正常值

	public static void SetPause(bool isPause)
	{
		if (isPause) {
			pauseNum++;
			Time.timeScale = 0;
		}else if(pauseNum > 0){
			pauseNum--;
			if(pauseNum == 0){
				Time.timeScale = normalTimeScale;
			}
		}
	}

	public static void SetNormalTimeScale(float timeScale)
	{
		normalTimeScale = timeScale;
		if(pauseNum == 0)
			Time.timeScale = timeScale;
	}

	/// <summary>
	/// 获取当前信息
	/// </summary>
	/// <returns></returns>
	public static bool GetCurIsPause()
	{
		return pauseNum != 0;
	}
}
