/*
 * Build distribution channels, each given an explicit integer value 0 to 5.
 */
using UnityEngine;

public enum BuildChannnel
{
	通用 = 0,
	QH_360 = 1,
	百度 = 2,
	悠悠村 = 3,
	咪咕 = 4,
	V_4399 = 5,
}
