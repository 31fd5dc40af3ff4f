// Stand-in for the KV inspector attributes (VisibilityWithBool, VisibilityWithEnum, VisibilityWithBoolAndEnum).
// In the editor they show or hide a field by another field's value; at run time they do nothing.

using System;

namespace KV
{
	public class VisibilityWithBoolAttribute : Attribute
	{
		public VisibilityWithBoolAttribute(string boolFieldName, bool visibleWhen)
		{
		}
	}

	public class VisibilityWithEnumAttribute : Attribute
	{
		public VisibilityWithEnumAttribute(string enumFieldName, bool visibleWhen, params int[] enumValues)
		{
		}
	}

	public class VisibilityWithBoolAndEnumAttribute : Attribute
	{
		public VisibilityWithBoolAndEnumAttribute(string boolFieldName, bool boolVisibleWhen, string enumFieldName, bool enumVisibleWhen, params int[] enumValues)
		{
		}
	}
}
