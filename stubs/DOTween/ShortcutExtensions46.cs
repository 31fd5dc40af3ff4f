// Stand-in for DOTween (DG.Tweening): ShortcutExtensions46, the UI tweens src/ calls (RectTransform anchors,
// Image colour).

using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions46
	{
		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return new ValueTweener<Vector2>(target, () => target.anchoredPosition, v =>
			{
				target.anchoredPosition = snapping ? new Vector2(ShortcutExtensions.Snap(v.x, true), ShortcutExtensions.Snap(v.y, true)) : v;
			}, endValue, duration, (a, b, t) => new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t));
		}

		public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return new ValueTweener<Vector3>(target, () => target.anchoredPosition3D,
				v => target.anchoredPosition3D = ShortcutExtensions.Snap(v, snapping), endValue, duration, ShortcutExtensions.Lerp);
		}

		public static Tweener DOColor(this Image target, Color endValue, float duration)
		{
			// Color.Lerp clamps its position to 0..1, which none of the eases in Enums.cs ever
			// leaves.
			return new ValueTweener<Color>(target, () => target.color, v => target.color = v, endValue, duration, Color.Lerp);
		}
	}
}
