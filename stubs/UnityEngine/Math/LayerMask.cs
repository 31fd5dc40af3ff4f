// Stand-in for the Unity engine: UnityEngine.LayerMask (a bit mask of layers; layer names kept in a table).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		// Unity's built-in layers; other names get the user layers from 8 on, in order of first request
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
		};
		static int nextLayer = 8;

		int m_Mask;

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
			{
				return -1;
			}
			lock (layers)
			{
				int layer;
				if (!layers.TryGetValue(layerName, out layer))
				{
					if (nextLayer > 31)
					{
						return -1;
					}
					layer = nextLayer++;
					layers[layerName] = layer;
				}
				return layer;
			}
		}

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask = new LayerMask();
			mask.m_Mask = intVal;
			return mask;
		}
	}
}
