/*
 * Attribute for fields and properties that holds a name string, an enable flag that starts true,
 * and a flag for save/load buttons.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property)]
public class CNName : PropertyAttribute {
	
	public string cnName = string.Empty;
	public bool enable = true;
	public bool showSaveLoadBtn;

	public CNName(string name, bool showSaveLoadBtn = false)
	{
		this.cnName = name;
		this.showSaveLoadBtn = showSaveLoadBtn;
	}
}
