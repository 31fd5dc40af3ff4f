// Stand-in for the Unity engine: UnityEngine.MonoBehaviour — message methods called by name (see Engine),
// coroutines, Invoke and print.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_EnabledCalled;
		internal bool m_Started;
		internal bool m_DestroyCalled;

		// runs the routine's first step at once; the rest at the frame's coroutine step
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				return null;
			}
			if (m_Destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = this;
			co.routine = routine;
			co.stack.Push(routine);
			Engine.coroutines.Add(co);
			Engine.StepCoroutine(co);
			return co;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in Engine.coroutines.ToArray())
			{
				if (co.owner == this && co.routine == routine)
				{
					co.done = true;
					Engine.coroutines.Remove(co);
				}
			}
		}

		// calls the method by name after time seconds of scaled time
		public void Invoke(string methodName, float time)
		{
			Engine.InvokeEntry e = new Engine.InvokeEntry();
			e.owner = this;
			e.method = methodName;
			e.due = Time.time + time;
			Engine.invokes.Add(e);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int waitFrame;
		internal float resumeAt;
		internal bool done;

		internal Coroutine()
		{
		}
	}

	// waits in scaled time (Time.time)
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	// a scene load: done once the switch has happened
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;
		internal float m_Progress;

		public bool isDone
		{
			get { return m_IsDone; }
		}

		public float progress
		{
			get { return m_Progress; }
		}
	}
}
