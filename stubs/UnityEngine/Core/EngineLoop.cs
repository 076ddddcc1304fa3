// Stand-in for Unity's player loop (not Unity's code): the registries of live objects, script messages, coroutines, Invoke, delayed Destroy and the frame order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class EngineLoop
	{
		internal enum Msg { Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnApplicationPause, OnApplicationQuit, OnTriggerEnter, OnMouseDown, OnMouseUp }

		internal struct Invocation
		{
			internal MonoBehaviour m_Target;
			internal string m_Method;
			internal double m_At;
		}

		internal static readonly List<GameObject> s_Roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> s_Colliders = new List<Collider>();
		internal static readonly List<Rigidbody> s_Bodies = new List<Rigidbody>();
		internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
		private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
		private static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
		private static readonly Dictionary<Type, MethodInfo[]> s_MessageCache = new Dictionary<Type, MethodInfo[]>();
		private static readonly Type[][] s_MessageArgs =
		{
			Type.EmptyTypes, Type.EmptyTypes, Type.EmptyTypes, Type.EmptyTypes, Type.EmptyTypes, Type.EmptyTypes,
			Type.EmptyTypes, Type.EmptyTypes, new[] { typeof(bool) }, Type.EmptyTypes, new[] { typeof(Collider) }, Type.EmptyTypes, Type.EmptyTypes
		};
		private const BindingFlags k_AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		#region Messages

		private static MethodInfo[] Messages(Type type)
		{
			if (s_MessageCache.TryGetValue(type, out MethodInfo[] found))
				return found;
			found = new MethodInfo[s_MessageArgs.Length];
			for (int i = 0; i < found.Length; i++)
				found[i] = FindMethod(type, ((Msg)i).ToString(), s_MessageArgs[i]);
			s_MessageCache[type] = found;
			return found;
		}

		private static MethodInfo FindMethod(Type type, string name, Type[] args)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, k_AnyInstance, null, args, null);
				if (m != null)
					return m;
			}
			return null;
		}

		internal static void Send(Object target, Msg msg, object arg = null)
		{
			MethodInfo[] messages = target is MonoBehaviour mb ? mb.m_Messages ??= Messages(target.GetType())
				: ((ScriptableObject)target).m_Messages ??= Messages(target.GetType());
			MethodInfo m = messages[(int)msg];
			if (m == null)
				return;
			object result = Call(target, m, arg == null ? null : new[] { arg });
			// Any message whose method returns IEnumerator is started as a coroutine here, Awake
			// and Update included. Unity treats only some messages, such as Start, that way, and
			// does not run Awake or Update as coroutines.
			if (result is IEnumerator routine && target is MonoBehaviour owner)
				owner.StartCoroutine(routine);
		}

		private static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return null;
			}
		}

		/// <summary>The message to every script of an active object, enabled or not (as Unity sends physics and mouse messages).</summary>
		internal static void SendToObject(GameObject go, Msg msg, object arg)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_Destroyed)
					Send(mb, msg, arg);
		}

		internal static void SendToAll(Msg msg, object arg)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy)
					Send(mb, msg, arg);
		}

		#endregion

		#region Life cycle

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour mb)
				s_Behaviours.Add(mb);
			else if (c is Collider col)
				s_Colliders.Add(col);
			else if (c is Rigidbody rb)
				s_Bodies.Add(rb);
		}

		/// <summary>
		/// Brings every script under root in line with its object's activity: OnDisable for those that
		/// stopped being active and enabled, then Awake (and OnApplicationPause(false), as Unity sends it
		/// while a script initializes) for all newly active ones before any OnEnable.
		/// </summary>
		internal static void Refresh(GameObject root)
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			Collect(root, all);
			foreach (MonoBehaviour mb in all)
			{
				if (!mb.gameObject.activeInHierarchy)
					StopCoroutines(mb);
				if (!mb.m_Live || (mb.m_Enabled && mb.gameObject.activeInHierarchy))
					continue;
				mb.m_Live = false;
				Send(mb, Msg.OnDisable);
			}
			foreach (MonoBehaviour mb in all)
			{
				if (mb.m_Awoken || mb.m_Destroyed || !mb.gameObject.activeInHierarchy)
					continue;
				mb.m_Awoken = true;
				Send(mb, Msg.Awake);
				Send(mb, Msg.OnApplicationPause, false);
			}
			foreach (MonoBehaviour mb in all)
			{
				if (mb.m_Live || mb.m_Destroyed || !mb.m_Awoken || !mb.m_Enabled || !mb.gameObject.activeInHierarchy)
					continue;
				mb.m_Live = true;
				Send(mb, Msg.OnEnable);
				if (!mb.m_Started && !mb.m_StartQueued)
				{
					mb.m_StartQueued = true;
					s_StartQueue.Add(mb);
				}
			}
		}

		private static void Collect(GameObject go, List<MonoBehaviour> all)
		{
			foreach (Component c in go.m_Components)
				if (c is MonoBehaviour mb)
					all.Add(mb);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				Collect(child.gameObject, all);
		}

		/// <summary>Every component of every active object, in hierarchy order.</summary>
		internal static IEnumerable<Component> ActiveComponents()
		{
			foreach (GameObject root in s_Roots.ToArray())
				foreach (Component c in ActiveComponents(root))
					yield return c;
		}

		private static IEnumerable<Component> ActiveComponents(GameObject go)
		{
			if (go.m_Destroyed || !go.m_ActiveSelf)
				yield break;
			foreach (Component c in go.m_Components.ToArray())
				yield return c;
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				foreach (Component c in ActiveComponents(child.gameObject))
					yield return c;
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			s_Destroys.Add(new KeyValuePair<Object, double>(obj, delay > 0f ? Time.s_Time + delay : -1));
		}

		private static void RunDestroys()
		{
			foreach (KeyValuePair<Object, double> d in s_Destroys.ToArray())
			{
				if (d.Value > Time.s_Time)
					continue;
				s_Destroys.Remove(d);
				if (d.Key)
					DestroyNow(d.Key);
			}
		}

		/// <summary>
		/// A Transform passed on its own matches none of the branches, so it is ignored without a
		/// message. Unity instead logs an error that a Transform can't be destroyed, and keeps it.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				List<MonoBehaviour> all = new List<MonoBehaviour>();
				Collect(go, all);
				foreach (MonoBehaviour mb in all)
					if (mb.m_Live)
					{
						mb.m_Live = false;
						Send(mb, Msg.OnDisable);
					}
				foreach (MonoBehaviour mb in all)
					if (mb.m_Awoken && !mb.m_Destroyed)
						Send(mb, Msg.OnDestroy);
				if (go.m_Destroyed)
					return;
				Transform t = go.m_Transform;
				if (t.m_Parent != null)
					t.m_Parent.m_Children.Remove(t);
				else
					s_Roots.Remove(go);
				MarkDestroyed(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.m_Live)
					{
						mb.m_Live = false;
						Send(mb, Msg.OnDisable);
					}
					if (mb.m_Awoken)
						Send(mb, Msg.OnDestroy);
				}
				c.gameObject.m_Components.Remove(c);
				Unregister(c);
			}
			else if (obj is ScriptableObject so)
			{
				Send(so, Msg.OnDisable);
				Send(so, Msg.OnDestroy);
				so.m_Destroyed = true;
			}
		}

		private static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components)
				Unregister(c);
			foreach (Transform child in go.m_Transform.m_Children)
				MarkDestroyed(child.gameObject);
		}

		private static void Unregister(Component c)
		{
			c.m_Destroyed = true;
			if (c is MonoBehaviour mb)
			{
				s_Behaviours.Remove(mb);
				StopCoroutines(mb);
			}
			else if (c is Collider col)
				s_Colliders.Remove(col);
			else if (c is Rigidbody rb)
				s_Bodies.Remove(rb);
		}

		/// <summary>Destroys every root object (all, or all but the DontDestroyOnLoad ones) at once.</summary>
		internal static void DestroyRoots(bool includeKept)
		{
			foreach (GameObject go in s_Roots.ToArray())
				if (includeKept || !go.m_DontDestroy)
					DestroyNow(go);
		}

		internal static void Clear()
		{
			foreach (GameObject go in s_Roots.ToArray())
				MarkDestroyed(go);
			s_Roots.Clear();
			s_Behaviours.Clear();
			s_Colliders.Clear();
			s_Bodies.Clear();
			s_Invokes.Clear();
			s_Coroutines.Clear();
			s_StartQueue.Clear();
			s_Destroys.Clear();
			Physics.s_Overlaps.Clear();
		}

		#endregion

		#region Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine };
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		private static void Advance(Coroutine c)
		{
			c.m_Frame = Time.frameCount;
			bool more;
			try
			{
				more = c.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (c.m_Done)
				return;
			if (!more)
			{
				c.m_Done = true;
				s_Coroutines.Remove(c);
				if (c.m_Waiter != null && !c.m_Waiter.m_Done)
					Advance(c.m_Waiter);
				return;
			}
			object wait = c.m_Routine.Current;
			if (wait is IEnumerator nested)
				wait = StartCoroutine(c.m_Owner, nested);
			if (wait is Coroutine child && !child.m_Done)
				child.m_Waiter = c;
			else if (wait is WaitForSeconds w)
				c.m_ResumeAt = Time.s_Time + w.m_Seconds;
			c.m_Wait = wait;
		}

		internal static void StopCoroutine(Coroutine c)
		{
			c.m_Done = true;
			s_Coroutines.Remove(c);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (c.m_Owner == (object)owner)
					StopCoroutine(c);
		}

		private static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || (c.m_Wait is WaitForEndOfFrame) != endOfFrame || (!endOfFrame && c.m_Frame == Time.frameCount))
					continue;
				// An AsyncOperation blocks the whole frame for up to 15 seconds while its task
				// finishes, whereas Unity polls it once per frame without blocking. If the task
				// times out, ready is false and the wait is retried next frame.
				bool ready = c.m_Wait switch
				{
					Coroutine child => child.m_Done,
					WaitForSeconds _ => Time.s_Time >= c.m_ResumeAt,
					WaitUntil u => u.m_Predicate(),
					AsyncOperation op => op.m_Task == null || op.m_Task.Wait(TimeSpan.FromSeconds(15)),
					_ => true
				};
				if (ready && !c.m_Done)
					Advance(c);
			}
		}

		private static void RunInvokes()
		{
			foreach (Invocation inv in s_Invokes.ToArray())
			{
				if (inv.m_At > Time.s_Time)
					continue;
				s_Invokes.Remove(inv);
				if (!inv.m_Target)
					continue;
				MethodInfo m = FindMethod(inv.m_Target.GetType(), inv.m_Method, Type.EmptyTypes);
				// A method name that isn't found among parameterless instance methods is skipped
				// silently. Unity logs an error when an Invoke can't find its method.
				if (m != null)
					Call(inv.m_Target, m, null);
			}
		}

		#endregion

		#region Frame

		private static void RunStarts()
		{
			while (s_StartQueue.Count > 0)
			{
				MonoBehaviour[] queue = s_StartQueue.ToArray();
				s_StartQueue.Clear();
				foreach (MonoBehaviour mb in queue)
				{
					mb.m_StartQueued = false;
					if (mb.m_Destroyed || !mb.m_Live || mb.m_Started)
						continue;
					mb.m_Started = true;
					Send(mb, Msg.Start);
				}
			}
		}

		private static void SendToStarted(Msg msg)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_Live && mb.m_Started && !mb.m_Destroyed)
					Send(mb, msg);
		}

		/// <summary>
		/// One frame as Unity orders it: Start for new scripts, fixed steps (FixedUpdate, physics,
		/// triggers), Update, Invoke and coroutines, LateUpdate, end of frame; destroys after each part.
		/// </summary>
		internal static void Step()
		{
			SceneManagement.SceneManager.LoadPending();
			Time.Advance();
			Input.Advance();
			RunStarts();
			while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time)
			{
				Time.s_FixedTime += Time.fixedDeltaTime;
				Time.s_InFixed = true;
				SendToStarted(Msg.FixedUpdate);
				Physics.Simulate(Time.fixedDeltaTime);
				Time.s_InFixed = false;
				RunDestroys();
				RunStarts();
			}
			Input.SendMouseEvents();
			SendToStarted(Msg.Update);
			RunInvokes();
			ResumeCoroutines(false);
			RunDestroys();
			RunStarts();
			SendToStarted(Msg.LateUpdate);
			ResumeCoroutines(true);
			RunDestroys();
		}

		#endregion
	}
}
