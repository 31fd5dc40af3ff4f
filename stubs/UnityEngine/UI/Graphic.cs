// Stand-in for the Unity engine: the UI graphics of UnityEngine.UI (Graphic, Image, Text, RawImage).
// Plain holders of what they would draw; nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;

		/// <summary>Whether the graphic would take pointer hits.</summary>
		public bool raycastTarget { get; set; } = true;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }

		/// <summary>Filled part, 0 to 1 (a filled image's progress).</summary>
		public float fillAmount
		{
			get { return fill; }
			set { fill = Mathf.Clamp01(value); }
		}

		private float fill = 1f;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = string.Empty;
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}
}
