// Stand-in for DOTween's DOTween and DOVirtual classes (not DOTween's code): every live tween is advanced once a frame by a hidden DontDestroyOnLoad runner.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		private static readonly List<Tween> s_Tweens = new List<Tween>();
		private static Runner s_Runner;
		private static bool s_IsSafeMode = true;

		/// <summary>Advances the tweens in its Update: on Time.deltaTime, or Time.unscaledDeltaTime for SetUpdate(true).</summary>
		private class Runner : MonoBehaviour
		{
			private void Update()
			{
				foreach (Tween tween in s_Tweens.ToArray())
				{
					if (tween.m_IsKilled)
					{
						continue;
					}

					try
					{
						tween.Advance(tween.m_IsUnscaled ? Time.unscaledDeltaTime : Time.deltaTime);
					}
					catch (Exception e) when (s_IsSafeMode)
					{
						// Safe mode: a failing tween is logged and killed instead of stopping the frame.
						Debug.LogWarning("DOTween safe mode killed a tween: " + e.Message);
						tween.m_IsKilled = true;
					}
				}
				s_Tweens.RemoveAll(tween => tween.m_IsKilled);
			}
		}

		public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
		{
			s_IsSafeMode = useSafeMode ?? s_IsSafeMode;
			ensureRunner();
		}

		/// <summary>The lists grow as needed here.</summary>
		public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
		{
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Add(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
		}

		/// <summary>Kills the tweens whose target or id is targetOrId.</summary>
		public static int Kill(object targetOrId)
		{
			return killWhere(tween => Equals(tween.m_Target, targetOrId) || Equals(tween.m_Id, targetOrId), false);
		}

		public static int KillAll(bool complete, params object[] idsOrTargetsToExclude)
		{
			return killWhere(tween => !idsOrTargetsToExclude.Any(kept => Equals(kept, tween.m_Id) || Equals(kept, tween.m_Target)), complete);
		}

		public static int PauseAll()
		{
			return SetPaused(tween => true, true);
		}

		internal static int SetPaused(Func<Tween, bool> i_Match, bool i_IsPaused)
		{
			int count = 0;
			foreach (Tween tween in s_Tweens.Where(tween => !tween.m_IsKilled && tween.m_IsPaused != i_IsPaused && i_Match(tween)))
			{
				tween.m_IsPaused = i_IsPaused;
				count++;
			}
			return count;
		}

		/// <summary>A tween from the getter's value at its start to i_EndValue.</summary>
		internal static Tweener Add<T>(DOGetter<T> i_Getter, DOSetter<T> i_Setter, T i_EndValue, float i_Duration, Func<T, T, float, T> i_Lerp)
		{
			T start = default;
			return Add(new Tweener(i_Duration, () => start = i_Getter(), t => i_Setter(i_Lerp(start, i_EndValue, t))));
		}

		internal static T Add<T>(T i_Tween) where T : Tween
		{
			ensureRunner();
			s_Tweens.Add(i_Tween);
			return i_Tween;
		}

		/// <summary>A destroyed runner (Host.Reset) takes its tweens with it; a new one starts empty.</summary>
		private static void ensureRunner()
		{
			if (s_Runner == null)
			{
				s_Tweens.Clear();
				GameObject runner = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(runner);
				s_Runner = runner.AddComponent<Runner>();
			}
		}

		private static int killWhere(Func<Tween, bool> i_Match, bool i_Complete)
		{
			Tween[] matches = s_Tweens.Where(tween => !tween.m_IsKilled && i_Match(tween)).ToArray();
			foreach (Tween tween in matches)
			{
				tween.Kill(i_Complete);
			}
			return matches.Length;
		}
	}

	public static class DOVirtual
	{
		/// <summary>Calls the callback after the delay, on unscaled time.</summary>
		public static Tween DelayedCall(float delay, TweenCallback callback)
		{
			return DOTween.Add(new Tweener(delay, null, null)).OnComplete(callback).SetUpdate(true);
		}
	}
}
