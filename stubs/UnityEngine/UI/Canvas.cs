// Stand-in for the Unity engine: Canvas and CanvasGroup (namespace UnityEngine, as in the engine). Plain holders.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		/// <summary>Drawing order among canvases: higher draws on top.</summary>
		public int sortingOrder { get; set; }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha
		{
			get { return groupAlpha; }
			set { groupAlpha = Mathf.Clamp01(value); }
		}

		private float groupAlpha = 1f;
	}
}
