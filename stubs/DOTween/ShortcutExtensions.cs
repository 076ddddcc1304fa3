// Stand-in for DOTween's shortcut extensions on Unity components (not DOTween's code): each makes a tween whose target is the component, so DOKill/DOPause on it reach the tween.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return to(() => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration, target);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return to(() => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration, target);
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return to(() => target.position, v => target.position = v, endValue, duration, target);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return to(() => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration, target);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return to(() => target.localScale, v => target.localScale = v, endValue, duration, target);
		}

		/// <summary>Turns each Euler angle the short way round to endValue.</summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = Vector3.zero, change = Vector3.zero;
			return DOTween.Add(new Tweener(duration,
				() => { start = target.eulerAngles; change = new Vector3(shortAngle(endValue.x - start.x), shortAngle(endValue.y - start.y), shortAngle(endValue.z - start.z)); },
				t => target.rotation = Quaternion.Euler(start + change * t))).SetTarget(target);
		}

		/// <summary>Swings the local rotation towards punch and back vibrato half-times, dying out to the start; elasticity scales the swings past the start.</summary>
		public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			Vector3 start = Vector3.zero;
			return DOTween.Add(new Tweener(duration, () => start = target.localEulerAngles, t =>
			{
				float swing = (float)Math.Sin(t * vibrato * Math.PI) * (1f - t);
				target.localRotation = Quaternion.Euler(start + punch * (swing < 0f ? swing * elasticity : swing));
			})).SetTarget(target).SetEase(Ease.Linear);
		}

		/// <summary>
		/// DOTween's DOKill also takes an optional complete flag; this stub has none, so it always
		/// kills without first jumping the tween to its end value.
		/// </summary>
		public static int DOKill(this Component target)
		{
			return DOTween.Kill(target);
		}

		public static int DOPause(this Component target)
		{
			return DOTween.SetPaused(tween => Equals(tween.m_Target, target), true);
		}

		public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
		{
			return to(() => target.fieldOfView, v => target.fieldOfView = v, endValue, duration, target);
		}

		/// <summary>Shakes the camera's local position about its start (strength fading to nothing, about vibrato shakes a second), then puts it back.</summary>
		public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3f, int vibrato = 10)
		{
			Vector3 start = Vector3.zero;
			return DOTween.Add(new Tweener(duration, () => start = target.transform.localPosition, t =>
			{
				// Unlike DOTween, whose camera shake moves in random directions, this stub follows
				// a fixed sine and cosine path, so every shake with the same arguments is
				// identical.
				double angle = t * duration * vibrato * 2 * Math.PI;
				float size = strength * (1f - t);
				target.transform.localPosition = start + new Vector3((float)Math.Sin(angle) * size, (float)Math.Cos(angle * 1.3) * size, 0f);
			})).SetTarget(target).SetEase(Ease.Linear);
		}

		public static Tweener DOColor(this Graphic target, Color endValue, float duration)
		{
			return to(() => target.color, v => target.color = v, endValue, duration, target);
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return to(() => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration, target);
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return to(() => target.alpha, a => target.alpha = a, endValue, duration, target);
		}

		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
		{
			return to(() => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, target);
		}

		private static Tweener to(DOGetter<float> i_Getter, DOSetter<float> i_Setter, float i_End, float i_Duration, Component i_Target)
		{
			return DOTween.Add(i_Getter, i_Setter, i_End, i_Duration, (a, b, t) => a + (b - a) * t).SetTarget(i_Target);
		}

		private static Tweener to(DOGetter<Vector2> i_Getter, DOSetter<Vector2> i_Setter, Vector2 i_End, float i_Duration, Component i_Target)
		{
			return DOTween.Add(i_Getter, i_Setter, i_End, i_Duration, (a, b, t) => a + (b - a) * t).SetTarget(i_Target);
		}

		private static Tweener to(DOGetter<Vector3> i_Getter, DOSetter<Vector3> i_Setter, Vector3 i_End, float i_Duration, Component i_Target)
		{
			return DOTween.Add(i_Getter, i_Setter, i_End, i_Duration, (a, b, t) => a + (b - a) * t).SetTarget(i_Target);
		}

		private static Tweener to(DOGetter<Color> i_Getter, DOSetter<Color> i_Setter, Color i_End, float i_Duration, Component i_Target)
		{
			return DOTween.Add(i_Getter, i_Setter, i_End, i_Duration, (a, b, t) => a + (b - a) * t).SetTarget(i_Target);
		}

		private static float shortAngle(float i_Degrees)
		{
			return ((i_Degrees % 360f) + 540f) % 360f - 180f;
		}
	}
}
