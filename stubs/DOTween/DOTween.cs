// Stand-in for DOTween (DG.Tweening): the static DOTween class, with the Kill that src/ calls.

namespace DG.Tweening
{
	public static class DOTween
	{
		// Kills every tween of the target; complete jumps each to its end and calls its OnComplete.
		public static int Kill(object targetOrId, bool complete = false)
		{
			return TweenManager.Kill(targetOrId, complete);
		}
	}
}
