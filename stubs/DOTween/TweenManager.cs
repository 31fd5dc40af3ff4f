// Stand-in for DOTween (DG.Tweening): the running of tweens. One hidden "[DOTween]" object, kept across scenes,
// advances every tween in its Update; it is made again when it is gone (EngineHost.Reset).

using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	internal static class TweenManager
	{
		private static readonly List<Tween> tweens = new List<Tween>();
		private static TweenRunner runner;

		internal static void Add(Tween tween)
		{
			if (runner == null)
			{
				// No runner: first tween, or the engine was reset and the tweens left belong to objects gone.
				tweens.Clear();
				GameObject go = new GameObject("[DOTween]");
				runner = go.AddComponent<TweenRunner>();
				UnityEngine.Object.DontDestroyOnLoad(go);
			}
			tweens.Add(tween);
		}

		internal static void Update()
		{
			float scaled = Time.deltaTime;
			float unscaled = Time.unscaledDeltaTime;
			// Tweens made in a callback this frame start on the next one.
			Tween[] current = tweens.ToArray();
			foreach (Tween tween in current)
			{
				if (!tween.isActive)
				{
					continue;
				}
				if (tween.IsTargetDestroyed)
				{
					tween.isActive = false;
					continue;
				}
				tween.Advance(tween.isIndependentUpdate ? unscaled : scaled);
			}
			tweens.RemoveAll(t => !t.isActive);
		}

		// Kills every tween of this target; returns how many.
		internal static int Kill(object target, bool complete)
		{
			int count = 0;
			foreach (Tween tween in tweens.ToArray())
			{
				if (tween.isActive && ReferenceEquals(tween.target, target))
				{
					tween.DoKill(complete);
					count++;
				}
			}
			return count;
		}

		// A callback's exception is reported and the other tweens go on, as DOTween logs it and goes on.
		internal static void Call(TweenCallback callback)
		{
			try
			{
				callback();
			}
			catch (Exception e)
			{
				// Printed and kept in EngineHost.Exceptions, as the engine does for game callbacks.
				Engine.Report(e);
			}
		}
	}

	internal sealed class TweenRunner : MonoBehaviour
	{
		void Update()
		{
			TweenManager.Update();
		}
	}
}
