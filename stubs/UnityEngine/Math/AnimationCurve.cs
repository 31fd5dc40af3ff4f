// Stand-in for the Unity engine: UnityEngine.AnimationCurve and Keyframe (linear between keys).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;

		// linear between the keys, clamped to the first and last key; 0 without keys
		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0)
			{
				return 0f;
			}
			Keyframe[] k = (Keyframe[])keys.Clone();
			Array.Sort(k, (a, b) => a.time.CompareTo(b.time));
			if (time <= k[0].time)
			{
				return k[0].value;
			}
			for (int i = 1; i < k.Length; i++)
			{
				if (time <= k[i].time)
				{
					float span = k[i].time - k[i - 1].time;
					float t = span > 0f ? (time - k[i - 1].time) / span : 1f;
					return k[i - 1].value + (k[i].value - k[i - 1].value) * t;
				}
			}
			return k[k.Length - 1].value;
		}
	}
}
