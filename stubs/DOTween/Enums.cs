// Stand-in for DOTween (DG.Tweening): the Ease, LoopType and RotateMode enums src/ names.

namespace DG.Tweening
{
	// Only the curves src/ uses; a tween without SetEase uses OutQuad, as DOTween's default.
	public enum Ease
	{
		Linear,
		InQuad,
		OutQuad,
		OutCubic,
		InExpo
	}

	public enum LoopType
	{
		// Each loop starts again from the start value.
		Restart,
		// Loops go forward and backward in turn.
		Yoyo
	}

	public enum RotateMode
	{
		// Each euler angle takes the shortest way to the end angle.
		Fast,
		// The euler angles go straight from start to end, so -360 is a full turn.
		FastBeyond360
	}
}
