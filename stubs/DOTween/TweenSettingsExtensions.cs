// Stand-in for DOTween (DG.Tweening): TweenSettingsExtensions (OnComplete, SetEase, SetLoops, SetUpdate) and
// TweenExtensions (Kill).

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		// -1 repeats forever; 0 counts as 1.
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		// true: the tween runs on unscaled time, so it moves while Time.timeScale is 0.
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			t.isIndependentUpdate = isIndependentUpdate;
			return t;
		}
	}

	public static class TweenExtensions
	{
		// Stops the tween without its OnComplete; complete jumps it to the end and calls OnComplete.
		public static void Kill(this Tween t, bool complete = false)
		{
			t.DoKill(complete);
		}
	}
}
