// Stand-in for the Unity engine: the engine's inner loop (internal) — scene roots, life cycle messages,
// coroutines, Invoke, Destroy at the end of the frame, scene switches and the frame step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		// scene roots in creation order (assets such as Resources placeholders are not in it)
		internal static readonly List<GameObject> roots = new List<GameObject>();
		// every MonoBehaviour of the scene, in creation order (Start, Update, LateUpdate, FixedUpdate)
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly Queue<KeyValuePair<string, AsyncOperation>> pendingScenes = new Queue<KeyValuePair<string, AsyncOperation>>();
		internal static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		internal static readonly List<Exception> exceptions = new List<Exception>();

		// set while a component's constructor runs, so that its gameObject is known from the start
		[ThreadStatic] internal static GameObject nextOwner;

		internal sealed class InvokeEntry
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
			internal float repeat;
		}

		// ---- message methods, called by name as Unity does ----

		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// an instance method of that name with no parameters (or, failing that, one parameter), any visibility,
		// searched from the type up to MonoBehaviour
		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!methodCache.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo>();
				methodCache[type] = byName;
			}
			MethodInfo found;
			if (byName.TryGetValue(name, out found))
			{
				return found;
			}
			MethodInfo oneParam = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
					{
						continue;
					}
					int n = m.GetParameters().Length;
					if (n == 0 && found == null)
					{
						found = m;
					}
					else if (n == 1 && oneParam == null)
					{
						oneParam = m;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			if (found == null)
			{
				found = oneParam;
			}
			byName[name] = found;
			return found;
		}

		internal static bool HasMethod(MonoBehaviour mb, string name)
		{
			return FindMethod(mb.GetType(), name) != null;
		}

		// calls the message method if the behaviour has one; an exception is reported and swallowed
		internal static object Message(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null)
			{
				return null;
			}
			object[] args;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0)
			{
				args = null;
			}
			else if (hasArg)
			{
				args = new object[] { arg };
			}
			else
			{
				args = new object[] { ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null };
			}
			try
			{
				return m.Invoke(mb, args);
			}
			catch (Exception e)
			{
				Report(e);
			}
			return null;
		}

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			exceptions.Add(e);
			Console.WriteLine(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		// ---- activity: Awake / OnEnable / OnDisable follow activeInHierarchy and enabled ----

		// brings the life cycle of go and its children in line with their activeInHierarchy
		internal static void RefreshActivity(GameObject go)
		{
			if (go.m_Destroyed)
			{
				return;
			}
			bool now = go.activeInHierarchy;
			if (now != go.m_ActiveCached)
			{
				go.m_ActiveCached = now;
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_Destroyed)
					{
						continue;
					}
					if (now)
					{
						if (!mb.m_Awoken)
						{
							mb.m_Awoken = true;
							Message(mb, "Awake");
						}
						RefreshEnabled(mb);
					}
					else
					{
						RefreshEnabled(mb);
						StopCoroutines(mb);
					}
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				RefreshActivity(child.gameObject);
			}
		}

		// OnEnable / OnDisable when (enabled and active in the scene) changes
		internal static void RefreshEnabled(MonoBehaviour mb)
		{
			GameObject go = mb.m_GameObject;
			bool want = mb.m_Enabled && !mb.m_Destroyed && go != null && go.m_ActiveCached && go.activeInHierarchy && mb.m_Awoken;
			if (want && !mb.m_EnabledCalled)
			{
				mb.m_EnabledCalled = true;
				Message(mb, "OnEnable");
			}
			else if (!want && mb.m_EnabledCalled)
			{
				mb.m_EnabledCalled = false;
				Message(mb, "OnDisable");
			}
		}

		// ---- destroy ----

		internal static void ProcessDestroy()
		{
			int guard = 0;
			while (pendingDestroy.Count > 0 && guard++ < 100)
			{
				Object[] batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in batch)
				{
					DestroyNow(o);
				}
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null || o.m_Destroyed)
			{
				return;
			}
			GameObject go = o as GameObject;
			if (go != null)
			{
				DestroyTreeCallbacks(go);
				Transform parent = go.m_Transform.m_Parent;
				if (parent != null)
				{
					parent.m_Children.Remove(go.m_Transform);
					go.m_Transform.m_Parent = null;
				}
				roots.Remove(go);
				MarkDestroyed(go);
				return;
			}
			Component c = o as Component;
			if (c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					o.m_DestroyPending = false;
					return;
				}
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					EndBehaviour(mb);
				}
				if (c.m_GameObject != null)
				{
					c.m_GameObject.m_Components.Remove(c);
				}
				c.m_Destroyed = true;
				return;
			}
			o.m_Destroyed = true;
		}

		static void DestroyTreeCallbacks(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed)
				{
					EndBehaviour(mb);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				DestroyTreeCallbacks(child.gameObject);
			}
		}

		// OnDisable (if enabled), OnDestroy (if it was ever awake), then nothing more runs for it (no coroutine,
		// including one that either message started)
		static void EndBehaviour(MonoBehaviour mb)
		{
			if (mb.m_EnabledCalled)
			{
				mb.m_EnabledCalled = false;
				Message(mb, "OnDisable");
			}
			if (mb.m_Awoken && !mb.m_DestroyCalled)
			{
				mb.m_DestroyCalled = true;
				Message(mb, "OnDestroy");
			}
			StopCoroutines(mb);
			invokes.RemoveAll(i => i.owner == mb);
			mb.m_Destroyed = true;
			behaviours.Remove(mb);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components)
			{
				c.m_Destroyed = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					StopCoroutines(mb);
					invokes.RemoveAll(i => i.owner == mb);
					behaviours.Remove(mb);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children)
			{
				MarkDestroyed(child.gameObject);
			}
		}

		// ---- coroutines ----

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in coroutines)
			{
				if (c.owner == mb)
				{
					c.done = true;
				}
			}
			coroutines.RemoveAll(c => c.owner == mb);
		}

		// runs the coroutine until its next wait
		internal static void StepCoroutine(Coroutine co)
		{
			co.wait = null;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					Finish(co);
					return;
				}
				if (co.done)
				{
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0)
					{
						Finish(co);
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator && !(y is YieldInstruction))
				{
					// a nested routine (WWW too): runs inside this one, its first step at once
					co.stack.Push((IEnumerator)y);
					continue;
				}
				co.wait = y;
				co.waitFrame = Time.frameCount;
				WaitForSeconds ws = y as WaitForSeconds;
				if (ws != null)
				{
					co.resumeAt = Time.time + ws.m_Seconds;
				}
				return;
			}
		}

		// a coroutine that waits on this one goes on at once
		static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
			foreach (Coroutine waiting in coroutines.ToArray())
			{
				if (waiting.wait == co && !waiting.done)
				{
					StepCoroutine(waiting);
				}
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.wait;
			if (w is WaitForEndOfFrame)
			{
				return endOfFrame;
			}
			if (endOfFrame)
			{
				return false;
			}
			if (Time.frameCount <= co.waitFrame)
			{
				return false;
			}
			if (w == null)
			{
				return true;
			}
			if (w is WaitForSeconds)
			{
				return Time.time >= co.resumeAt;
			}
			AsyncOperation op = w as AsyncOperation;
			if (op != null)
			{
				return op.isDone;
			}
			Coroutine other = w as Coroutine;
			if (other != null)
			{
				return other.done;
			}
			// anything else waits one frame, as Unity does
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done)
				{
					continue;
				}
				MonoBehaviour mb = co.owner;
				if (mb.m_Destroyed || mb.m_GameObject == null || !mb.m_GameObject.activeInHierarchy)
				{
					Finish(co);
					continue;
				}
				if (Ready(co, endOfFrame))
				{
					StepCoroutine(co);
				}
			}
		}

		// ---- the frame ----

		static void RunMessage(string name, Func<MonoBehaviour, bool> filter)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.m_Destroyed || !mb.m_Started || !mb.m_EnabledCalled || !filter(mb))
				{
					continue;
				}
				if (HasMethod(mb, name))
				{
					Message(mb, name);
				}
			}
		}

		internal static void Step(float dt)
		{
			Time.Advance(dt);
			Input.NextFrame();

			// Start, before each behaviour's first Update
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.m_Destroyed || mb.m_Started || !mb.m_EnabledCalled)
				{
					continue;
				}
				mb.m_Started = true;
				IEnumerator routine = Message(mb, "Start") as IEnumerator;
				if (routine != null)
				{
					mb.StartCoroutine(routine);
				}
			}

			RunMessage("FixedUpdate", mb => true);
			RunMessage("Update", mb => true);
			RunCoroutines(false);

			foreach (InvokeEntry inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || Time.time < inv.due)
				{
					continue;
				}
				if (inv.owner.m_Destroyed)
				{
					invokes.Remove(inv);
					continue;
				}
				if (inv.repeat > 0f)
				{
					inv.due += inv.repeat;
				}
				else
				{
					invokes.Remove(inv);
				}
				if (HasMethod(inv.owner, inv.method))
				{
					Message(inv.owner, inv.method);
				}
				else
				{
					Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
				}
			}

			RunMessage("LateUpdate", mb => true);

			// end of frame
			RunCoroutines(true);
			while (pendingScenes.Count > 0)
			{
				KeyValuePair<string, AsyncOperation> next = pendingScenes.Dequeue();
				SwitchScene(next.Key, next.Value);
			}
			ProcessDestroy();
		}

		static void SwitchScene(string name, AsyncOperation op)
		{
			foreach (GameObject root in roots.ToArray())
			{
				if (!root.m_DontDestroy)
				{
					DestroyNow(root);
				}
			}
			ProcessDestroy();
			Action build;
			if (sceneBuilders.TryGetValue(name, out build))
			{
				Run(build);
			}
			else
			{
				Console.WriteLine("Scene '" + name + "' has no builder: it is empty.");
			}
			op.m_IsDone = true;
			op.m_Progress = 1f;
		}

		// every object gone, no callbacks; time, prefs cache, scenes and queues cleared. Running coroutines are
		// disposed (innermost first), so their finally blocks and locks are left on this thread.
		internal static void Reset()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				co.done = true;
				foreach (IEnumerator e in co.stack)
				{
					IDisposable d = e as IDisposable;
					if (d != null)
					{
						try
						{
							d.Dispose();
						}
						catch (Exception)
						{
						}
					}
				}
			}
			foreach (GameObject root in roots.ToArray())
			{
				MarkDestroyed(root);
			}
			roots.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroy.Clear();
			pendingScenes.Clear();
			sceneBuilders.Clear();
			exceptions.Clear();
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
		}
	}
}
