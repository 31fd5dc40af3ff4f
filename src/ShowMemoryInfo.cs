/*
 * Draws a red block of Profiler memory figures on screen each GUI pass, rebuilding the text in one
 * reused StringBuilder.
 */
using UnityEngine;
using System.Text;

public class ShowMemoryInfo : MonoBehaviour {
	
	GUIStyle style = new GUIStyle ();
	StringBuilder info = new StringBuilder ();
	
	void OnGUI(){
		style.normal.background = null;
		style.normal.textColor = new Color (1,0,0);
		
		// Emptied first because OnGUI can run several times a frame, and the text would otherwise
		// keep growing.
		info.Remove (0, info.Length);
		
		// Byte counts are divided by 1024 twice to get megabytes and printed with one decimal, so
		// 52428800 bytes shows as 50.0 MB.
		info.AppendLine ("usedHeapSize : " + System.Convert.ToDouble(((float)Profiler.usedHeapSize / 1024f /1024f)).ToString("0.0") + " MB");
		info.AppendLine ("logFile : " + Profiler.logFile);
		info.AppendLine ("GetMonoHeapSize : " + System.Convert.ToDouble(((float)Profiler.GetMonoHeapSize()  / 1024f /1024f )).ToString("0.0") + " MB");
		info.AppendLine ("GetMonoUsedSize : " + System.Convert.ToDouble(((float)Profiler.GetMonoUsedSize()  / 1024f /1024f )).ToString("0.0") + " MB");
		
		info.AppendLine ("实际分配内存GetTotalAllocatedMemory : " + System.Convert.ToDouble(((float)Profiler.GetTotalAllocatedMemory()  / 1024f /1024f )).ToString("0.0") + " MB");
		info.AppendLine ("总内存/GetTotalReservedMemory : " + System.Convert.ToDouble(((float)Profiler.GetTotalReservedMemory()  / 1024f /1024f )).ToString("0.0") + " MB");
		info.AppendLine ("未使用内存/GetTotalUnusedReservedMemory : " + System.Convert.ToDouble(((float)Profiler.GetTotalUnusedReservedMemory()  / 1024f /1024f )).ToString("0.0") + " MB");
		
		// The label starts one eighth of the screen width from the left, 100 pixels down, and is
		// half the screen wide.
		GUI.Label (new Rect (Screen.width / 8, 100, Screen.width / 2, Screen.height), info.ToString (), style);
		
	}
}
