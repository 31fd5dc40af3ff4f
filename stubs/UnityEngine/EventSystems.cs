// Stand-in for the Unity engine: UnityEngine.EventSystems (event data, the pointer handler interfaces, EventTrigger).
// There is no event system here: whoever plays the player's hands (the host, a test) calls the handlers itself.
namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}

	public interface IInitializePotentialDragHandler
	{
		void OnInitializePotentialDrag(PointerEventData eventData);
	}

	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		/// <summary>Screen position of the pointer, in pixels from the bottom left.</summary>
		public Vector2 position { get; set; }
	}

	/// <summary>Receives pointer events for its GameObject; subclasses override the handler they need.</summary>
	public class EventTrigger : MonoBehaviour, IPointerClickHandler
	{
		public virtual void OnPointerClick(PointerEventData eventData)
		{
		}
	}
}
