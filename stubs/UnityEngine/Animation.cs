// Stand-in for the Unity engine: Animator, AnimatorStateInfo and StateMachineBehaviour.
// There are no animator controllers here: the Animator keeps its parameters and the state last
// given to Play, and that state's normalizedTime grows by speed x scaled time, one second a loop.
// A bool, int or trigger parameter set to a new value stands for the controller's transition: the
// state becomes unknown, and the next state name asked about (IsName) is taken as the one entered.
// An Animator whose updateMode (an inspector value) is UnscaledTime plays on unscaled time, as UI
// animations shown during a pause do.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>What GetCurrentAnimatorStateInfo reports for a layer: the state's name and how far it has played.</summary>
	public struct AnimatorStateInfo
	{
		private string stateName;
		private float time;
		// for a layer never Played (a blank Animator): makes the first name asked about its entry state
		private System.Action<string> adopt;

		internal AnimatorStateInfo(string stateName, float normalizedTime, System.Action<string> adopt = null)
		{
			this.stateName = stateName;
			this.time = normalizedTime;
			this.adopt = adopt;
		}

		/// <summary>Loops played so far: 0 at the start, 1 after one loop.</summary>
		public float normalizedTime
		{
			get { return time; }
		}

		/// <summary>True for the state's own name, or for a "Layer.State" path that ends with it.</summary>
		public bool IsName(string name)
		{
			if (string.IsNullOrEmpty(stateName) && adopt != null && name != null)
			{
				adopt(name);
				stateName = name;
				return true;
			}
			if (string.IsNullOrEmpty(stateName) || name == null)
			{
				return false;
			}
			return name == stateName || name.EndsWith("." + stateName);
		}
	}

	public enum AnimatorUpdateMode
	{
		Normal,
		UnscaledTime,
	}

	public class Animator : Behaviour
	{
		/// <summary>The inspector's Update Mode: UnscaledTime plays on while the game is paused.</summary>
		public AnimatorUpdateMode updateMode;

		/// <summary>One layer's current state; the time is kept as a value at a moment plus the speed since then.</summary>
		private class LayerState
		{
			public string name;
			public float baseNormalizedTime;
			public float baseTime;
		}

		[System.NonSerialized] private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		[System.NonSerialized] private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		[System.NonSerialized] private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		[System.NonSerialized] private readonly Dictionary<int, LayerState> layers = new Dictionary<int, LayerState>();
		[System.NonSerialized] private float playSpeed = 1f;

		public float speed
		{
			get { return playSpeed; }
			set
			{
				// The time played so far is kept, and the new speed counts from now.
				foreach (LayerState state in layers.Values)
				{
					state.baseNormalizedTime = NormalizedTime(state);
					state.baseTime = Now();
				}
				playSpeed = value;
			}
		}

		public void Play(string stateName)
		{
			Play(stateName, -1, float.NegativeInfinity);
		}

		public void Play(string stateName, int layer)
		{
			Play(stateName, layer, float.NegativeInfinity);
		}

		/// <summary>
		/// Starts the state at normalizedTime. Without a time (negative infinity) the state starts
		/// from 0, or goes on when it is already the current one. An empty name means the current state.
		/// Layer -1 means the first layer.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime)
		{
			LayerState state = Layer(layer);
			if (string.IsNullOrEmpty(stateName))
			{
				stateName = state.name;
			}
			if (float.IsNegativeInfinity(normalizedTime))
			{
				if (state.name == stateName)
				{
					return;
				}
				normalizedTime = 0f;
			}
			state.name = stateName;
			state.baseNormalizedTime = normalizedTime;
			state.baseTime = Now();
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			LayerState state = Layer(layerIndex);
			System.Action<string> adopt = null;
			if (string.IsNullOrEmpty(state.name))
			{
				adopt = n =>
				{
					if (string.IsNullOrEmpty(state.name))
					{
						state.name = n;
					}
				};
			}
			return new AnimatorStateInfo(state.name, NormalizedTime(state), adopt);
		}

		public void SetTrigger(string name)
		{
			bools[name] = true;
			Transition();
		}

		public void SetBool(string name, bool value)
		{
			bool old;
			bools.TryGetValue(name, out old);
			if (old != value)
			{
				Transition();
			}
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			bools.TryGetValue(name, out value);
			return value;
		}

		public void SetInteger(string name, int value)
		{
			int old;
			ints.TryGetValue(name, out old);
			if (old != value)
			{
				Transition();
			}
			ints[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public float GetFloat(string name)
		{
			float value;
			floats.TryGetValue(name, out value);
			return value;
		}

		/// <summary>A parameter change: every layer leaves its state for one the next IsName names, from time 0.</summary>
		private void Transition()
		{
			foreach (LayerState state in layers.Values)
			{
				state.name = null;
				state.baseNormalizedTime = 0f;
				state.baseTime = Now();
			}
		}

		/// <summary>The clock the states play on: scaled time, or unscaled time for UnscaledTime.</summary>
		private float Now()
		{
			return updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time;
		}

		private LayerState Layer(int layer)
		{
			if (layer < 0)
			{
				layer = 0;
			}
			LayerState state;
			if (!layers.TryGetValue(layer, out state))
			{
				state = new LayerState { baseTime = Now() };
				layers[layer] = state;
			}
			return state;
		}

		private float NormalizedTime(LayerState state)
		{
			return state.baseNormalizedTime + (Now() - state.baseTime) * playSpeed;
		}
	}

	/// <summary>A script on an animator state. The game overrides these; with no controllers here nothing calls them.</summary>
	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}
}
