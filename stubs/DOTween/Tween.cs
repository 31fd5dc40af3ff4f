// Stand-in for DOTween (DG.Tweening): Tween, Tweener and TweenCallback. A tween reads its target's value when
// it starts, moves it to the end value over the duration through the ease, then calls OnComplete once.

using System;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public abstract class Tween
	{
		internal readonly UnityEngine.Object target;
		internal readonly float duration;
		internal Ease ease = Ease.OutQuad;
		// Number of loops; -1 repeats forever.
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		// SetUpdate(true): runs on unscaled time.
		internal bool isIndependentUpdate;
		internal TweenCallback onComplete;
		// False once the tween has completed or was killed.
		internal bool isActive = true;

		private bool started;
		private float elapsed;

		internal Tween(UnityEngine.Object target, float duration)
		{
			this.target = target;
			this.duration = duration;
			TweenManager.Add(this);
		}

		// Reads the target's value at the start.
		protected abstract void Begin();

		// Sets the target to the value at this eased position (0 = start, 1 = end).
		protected abstract void Apply(float position);

		internal bool IsTargetDestroyed
		{
			get { return target == null; }
		}

		internal void Advance(float deltaTime)
		{
			if (!started)
			{
				Begin();
				started = true;
			}
			elapsed += deltaTime;

			if (loops >= 0 && (duration <= 0 || elapsed >= duration * loops))
			{
				Apply(FinalPosition());
				Complete();
				return;
			}
			if (duration <= 0)
			{
				// Endless loops of no length stay at the end.
				Apply(1);
				return;
			}
			if (loops < 0)
			{
				// Endless: keep the time within two loops, which keeps the Yoyo direction.
				elapsed %= duration * 2;
			}

			int loop = (int)(elapsed / duration);
			float t = (elapsed - loop * duration) / duration;
			bool backward = loopType == LoopType.Yoyo && loop % 2 == 1;
			Apply(Evaluate(ease, backward ? 1 - t : t));
		}

		internal void DoKill(bool complete)
		{
			if (!isActive)
			{
				return;
			}
			if (!complete || IsTargetDestroyed)
			{
				isActive = false;
				return;
			}
			if (!started)
			{
				Begin();
				started = true;
			}
			Apply(FinalPosition());
			Complete();
		}

		private void Complete()
		{
			isActive = false;
			if (onComplete != null)
			{
				TweenManager.Call(onComplete);
			}
		}

		// An even number of Yoyo loops ends back at the start.
		private float FinalPosition()
		{
			return loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0 ? 0 : 1;
		}

		private static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear:
					return t;
				case Ease.InQuad:
					return t * t;
				case Ease.OutQuad:
					return t * (2 - t);
				case Ease.OutCubic:
					float u = t - 1;
					return u * u * u + 1;
				case Ease.InExpo:
					return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
				default:
					return t;
			}
		}
	}

	public abstract class Tweener : Tween
	{
		internal Tweener(UnityEngine.Object target, float duration) : base(target, duration)
		{
		}
	}

	// A tween of one value of type T, read and written through the getter and setter.
	internal sealed class ValueTweener<T> : Tweener
	{
		private readonly Func<T> getter;
		private readonly Action<T> setter;
		private readonly Func<T, T, float, T> lerp;
		// Gives the end value from the start value (the shortest-way rotation); null keeps endValue.
		private readonly Func<T, T, T> resolveEnd;
		private readonly T endValue;
		private T start;
		private T end;

		internal ValueTweener(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration,
			Func<T, T, float, T> lerp, Func<T, T, T> resolveEnd = null) : base(target, duration)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.lerp = lerp;
			this.resolveEnd = resolveEnd;
		}

		protected override void Begin()
		{
			start = getter();
			end = resolveEnd != null ? resolveEnd(start, endValue) : endValue;
		}

		protected override void Apply(float position)
		{
			setter(lerp(start, end, position));
		}
	}
}
