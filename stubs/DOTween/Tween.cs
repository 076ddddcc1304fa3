// Stand-in for DOTween's tweens (DG.Tweening's Tween, Tweener, Ease and their chained settings; not DOTween's code): a tween waits its delay, reads its start value, then drives its setter by the eased progress each frame.
using System;
using DG.Tweening.Plugins;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T pNewValue);

	public enum LogBehaviour { }

	/// <summary>After Unset and Linear the eases come in threes (In, Out, InOut) per curve family.</summary>
	public enum Ease
	{
		Unset, Linear,
		InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
		InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
		InBounce, OutBounce, InOutBounce
	}

	public abstract class Tween
	{
		internal object m_Id;
		internal object m_Target;
		internal float m_Duration;
		internal float m_Delay;
		internal float m_Time;
		internal bool m_IsUnscaled;
		internal bool m_IsPaused;
		internal bool m_IsStarted;
		internal bool m_IsKilled;
		internal Ease m_Ease = Ease.OutQuad;
		internal float m_Overshoot = EaseCurves.k_DefaultOvershoot;
		internal float m_Period;
		internal Action m_Begin;
		internal Action<float> m_Apply;
		internal TweenCallback m_OnComplete;
		internal TweenCallback m_OnKill;

		internal void Advance(float i_DeltaTime)
		{
			// DOTween's safe mode: a tween whose target was destroyed dies quietly.
			if (m_Target is UnityEngine.Object target && target == null)
			{
				m_IsKilled = true;
				return;
			}
			if (m_IsPaused)
			{
				return;
			}

			m_Time += i_DeltaTime;
			if (m_Time >= m_Delay)
			{
				Goto(m_Time - m_Delay);
			}
		}

		/// <summary>Sets the value for i_Elapsed seconds after the delay; at the end, OnComplete, then the kill.</summary>
		internal void Goto(float i_Elapsed)
		{
			if (!m_IsStarted)
			{
				m_IsStarted = true;
				m_Begin?.Invoke();
			}

			bool isDone = i_Elapsed >= m_Duration;
			m_Apply?.Invoke(isDone ? 1f : EaseCurves.Evaluate(m_Ease, i_Elapsed / m_Duration, m_Duration, m_Overshoot, m_Period));
			if (isDone)
			{
				m_OnComplete?.Invoke();
				Kill(false);
			}
		}

		internal void Kill(bool i_Complete)
		{
			if (m_IsKilled)
			{
				return;
			}

			if (i_Complete)
			{
				Goto(m_Duration);
				return;
			}

			m_IsKilled = true;
			m_OnKill?.Invoke();
		}
	}

	public class Tweener : Tween
	{
		internal Tweener(float i_Duration, Action i_Begin, Action<float> i_Apply)
		{
			m_Duration = i_Duration;
			m_Begin = i_Begin;
			m_Apply = i_Apply;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.m_Ease = ease;
			return t;
		}

		/// <summary>The overshoot is Back's overshoot or Elastic's amplitude; the period (seconds) is Elastic's.</summary>
		public static T SetEase<T>(this T t, Ease ease, float overshoot, float period) where T : Tween
		{
			t.m_Ease = ease;
			t.m_Overshoot = overshoot;
			t.m_Period = period;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.m_Delay = delay;
			return t;
		}

		/// <summary>True runs the tween on unscaled time, so it goes on while Time.timeScale is 0.</summary>
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			t.m_IsUnscaled = isIndependentUpdate;
			return t;
		}

		public static T SetId<T>(this T t, object id) where T : Tween
		{
			t.m_Id = id;
			return t;
		}

		public static T SetTarget<T>(this T t, object target) where T : Tween
		{
			t.m_Target = target;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.m_OnComplete = action;
			return t;
		}

		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
		{
			t.m_OnKill = action;
			return t;
		}
	}
}
