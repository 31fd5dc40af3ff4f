// Stand-in for DOTween (DG.Tweening): ShortcutExtensions, the Transform tweens src/ calls and DOKill.
// DOTween returns TweenerCore<,,>; these return Tweener, which every call site in src/ takes.

using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return new ValueTweener<Vector3>(target, () => target.position, v => target.position = Snap(v, snapping),
				endValue, duration, Lerp);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new ValueTweener<float>(target, () => target.position.x, v =>
			{
				Vector3 p = target.position;
				target.position = new Vector3(Snap(v, snapping), p.y, p.z);
			}, endValue, duration, Lerp);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new ValueTweener<float>(target, () => target.position.y, v =>
			{
				Vector3 p = target.position;
				target.position = new Vector3(p.x, Snap(v, snapping), p.z);
			}, endValue, duration, Lerp);
		}

		public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new ValueTweener<float>(target, () => target.position.z, v =>
			{
				Vector3 p = target.position;
				target.position = new Vector3(p.x, p.y, Snap(v, snapping));
			}, endValue, duration, Lerp);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return new ValueTweener<Vector3>(target, () => target.localPosition, v => target.localPosition = Snap(v, snapping),
				endValue, duration, Lerp);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new ValueTweener<float>(target, () => target.localPosition.y, v =>
			{
				Vector3 p = target.localPosition;
				target.localPosition = new Vector3(p.x, Snap(v, snapping), p.z);
			}, endValue, duration, Lerp);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new ValueTweener<Vector3>(target, () => target.localScale, v => target.localScale = v,
				endValue, duration, Lerp);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return new ValueTweener<Vector3>(target, () => target.eulerAngles, v => target.eulerAngles = v,
				endValue, duration, Lerp, RotationEnd(mode));
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return new ValueTweener<Vector3>(target, () => target.localEulerAngles, v => target.localEulerAngles = v,
				endValue, duration, Lerp, RotationEnd(mode));
		}

		// Kills every tween of this component; complete jumps each to its end and calls its OnComplete.
		public static int DOKill(this Component target, bool complete = false)
		{
			return TweenManager.Kill(target, complete);
		}

		internal static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * t;
		}

		internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * t;
		}

		internal static float Snap(float v, bool snapping)
		{
			return snapping ? (float)Math.Round(v) : v;
		}

		internal static Vector3 Snap(Vector3 v, bool snapping)
		{
			return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;
		}

		// Fast: each angle turns the shortest way (at most 180 degrees). FastBeyond360: the end as given.
		private static Func<Vector3, Vector3, Vector3> RotationEnd(RotateMode mode)
		{
			if (mode == RotateMode.FastBeyond360)
			{
				return null;
			}
			// Example: start 350 and end 10 give DeltaAngle -340, brought up to 20, so the end
			// becomes 370 and the angle turns up 20 degrees through 360 rather than down 340.
			return (start, end) => new Vector3(start.x + DeltaAngle(start.x, end.x),
				start.y + DeltaAngle(start.y, end.y), start.z + DeltaAngle(start.z, end.z));
		}

		// The turn from a to b in (-180, 180].
		private static float DeltaAngle(float a, float b)
		{
			// C# % keeps the sign of b - a, so d starts strictly inside (-360, 360), and one
			// correction of 360 brings it into range.
			float d = (b - a) % 360;
			if (d > 180)
			{
				d -= 360;
			}
			else if (d <= -180)
			{
				d += 360;
			}
			return d;
		}
	}
}
