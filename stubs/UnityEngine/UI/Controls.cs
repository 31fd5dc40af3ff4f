// Stand-in for the Unity engine: the UI controls of UnityEngine.UI. Button relays a click to onClick;
// InputField keeps its text; the others exist as types only, as src/ only looks for them.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[System.NonSerialized] private ButtonClickedEvent clicked;

		/// <summary>Listeners added at run time; a copy made by Instantiate starts with none.</summary>
		public ButtonClickedEvent onClick
		{
			get
			{
				if (clicked == null)
				{
					clicked = new ButtonClickedEvent();
				}
				return clicked;
			}
		}

		/// <summary>A click counts only on an enabled button of an active object.</summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!enabled || !gameObject.activeInHierarchy)
			{
				return;
			}
			onClick.Invoke();
		}
	}

	public class InputField : MonoBehaviour
	{
		public string text { get; set; } = string.Empty;
	}

	public class GraphicRaycaster : MonoBehaviour
	{
	}

	public class Dropdown : MonoBehaviour
	{
	}

	public class ScrollRect : MonoBehaviour
	{
	}

	public class Scrollbar : MonoBehaviour
	{
	}

	public class Slider : MonoBehaviour
	{
	}

	public class Toggle : MonoBehaviour
	{
	}
}
