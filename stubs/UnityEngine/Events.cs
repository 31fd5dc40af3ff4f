// Stand-in for the Unity engine: UnityEngine.Events (UnityAction and UnityEvent with runtime listeners).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>A list of listeners called in the order they were added. Listeners set in the editor don't exist here.</summary>
	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		/// <summary>Calls each listener; a listener added or removed meanwhile takes effect from the next Invoke.</summary>
		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
			{
				call();
			}
		}
	}
}
