// Stand-in for MiniJSON (MiniJSON.Json): Serialize hands the object on to LitJson's JsonMapper.ToJson.

using LitJson;

namespace MiniJSON
{
	public static class Json
	{
		public static string Serialize(object obj)
		{
			return JsonMapper.ToJson(obj);
		}
	}
}
