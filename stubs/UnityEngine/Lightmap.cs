// Stand-in for the Unity engine: LightmapSettings and LightmapData, holder only (nothing is lit here).
namespace UnityEngine
{
	public sealed class LightmapData
	{
		public Texture2D lightmapFar;
	}

	public sealed class LightmapSettings : Object
	{
		private LightmapSettings()
		{
		}

		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}
}
