/*
 * Extension helpers that avoid null dereferences. The InvokeSafe overloads skip a null delegate or
 * event, ForEachIfNotNull skips null elements, the two checks log an error instead of throwing,
 * and AddListener ignores a null action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace LorvaTor
{
	/// <summary>
	/// Null-safe helpers: each does nothing on a null target.
	/// </summary>
	public static class Extensions
	{
		public static void InvokeSafe(this Action i_Action)
		{
			if (i_Action != null)
			{
				i_Action();
			}
		}

		public static void InvokeSafe<T>(this Action<T> i_Action, T i_Value)
		{
			if (i_Action != null)
			{
				i_Action(i_Value);
			}
		}

		public static void InvokeSafe(this UnityAction i_Action)
		{
			if (i_Action != null)
			{
				i_Action();
			}
		}

		public static void InvokeSafe(this UnityEvent i_Event)
		{
			if (i_Event != null)
			{
				i_Event.Invoke();
			}
		}

		public static void ForEachIfNotNull<T>(this IEnumerable<T> i_Items, Action<T> i_Action)
		{
			// Only null elements are skipped; the sequence itself must not be null, or the foreach
			// throws.
			foreach (T item in i_Items)
			{
				if (item != null)
				{
					i_Action(item);
				}
			}
		}

		public static void ShowDebugErrorIfNull<T>(this T i_Object, string i_Owner, string i_Method, string i_Field)
		{
			// For a non-nullable value type T this comparison is never true, so only reference and
			// nullable types can log.
			if (i_Object == null)
			{
				Debug.LogErrorFormat("{0}:{1}() - {2} is null", i_Owner, i_Method, i_Field);
			}
		}

		/// <summary>
		/// Logs an unassigned (or destroyed) reference.
		/// </summary>
		public static void ReferenceCheck(this UnityEngine.Object i_Object, string i_Owner, string i_Field)
		{
			if (i_Object == null)
			{
				Debug.LogErrorFormat("{0}: {1} is not assigned", i_Owner, i_Field);
			}
		}

		/// <summary>
		/// Depth-first search of every descendant for one named i_Name; its T component, or null.
		/// </summary>
		public static T FindDeepChild<T>(this Transform i_Parent, string i_Name)
		{
			foreach (Transform child in i_Parent)
			{
				// A child whose name matches but has no T yields null here, and the search moves
				// on to its siblings without looking into that child's own descendants.
				T found = child.name == i_Name ? child.GetComponent<T>() : child.FindDeepChild<T>(i_Name);
				if (found != null)
				{
					return found;
				}
			}
			// This is the result when no descendant matched; for reference types it is null.
			return default(T);
		}

		public static void AddListener(this Button i_Button, UnityAction i_Action)
		{
			if (i_Action != null)
			{
				i_Button.onClick.AddListener(i_Action);
			}
		}
	}
}
