using UnityEngine;

public enum DialogRole{
	/// <summary>
	/// Explicit numbers 0 to 5; an unset field reads as Role_XD.
	/// </summary>
	Role_XD = 0,		// 熊大
	Role_XR = 1,		// 熊熊
	Role_GTQ = 2,		// 光头强
	Role_XZ = 3,		// 熊妈
	Role_JQR = 4,		// 机器人
	Role_LJ = 5,		// 律师
}
