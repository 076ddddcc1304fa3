using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace LorvaTor
{
	/// <summary>
	/// A menu screen: the CanvasGroup object is shown and faded, the Screen transform under it is
	/// scaled. Open and Close animate both and end in OnScreenOpenEnd or OnScreenCloseEnd; the
	/// animations run on unscaled time, so they play while the game is paused.
	/// </summary>
	public abstract class MenuScreenBase : LateBehaviour
	{
		[Header("References")]
		public CanvasGroup	CanvasGroup;
		public Transform	Screen;
		/// <summary>
		/// Closes the screen when clicked; optional.
		/// </summary>
		public Button		CloseButton;

		[Header("Animation")]
		public Vector3		OpenedSize = Vector3.one;
		public float		GroupAnimationInDuration = 0.25f;
		public float		GroupAnimationOutDuration = 0.25f;
		public Ease			GroupEaseIn = Ease.OutQuad;
		public Ease			GroupEaseOut = Ease.InQuad;
		public float		ScreenAnimationInDuration = 0.25f;
		public float		ScreenAnimationOutDuration = 0.25f;
		public Ease			ScreenEaseIn = Ease.OutBack;
		public Ease			ScreenEaseOut = Ease.InBack;

		#region LateBehaviour
		protected override void Init()
		{
			SetRefs();
			GamePlayReset();
		}

		protected override void Late_OnEnable()
		{
		}

		protected override void Late_OnDisable()
		{
		}

		/// <summary>
		/// Looks up the references a screen finds by itself; the base takes its CanvasGroup from its
		/// children when none is assigned.
		/// </summary>
		protected virtual void SetRefs()
		{
			if (CanvasGroup == null)
			{
				CanvasGroup = GetComponentInChildren<CanvasGroup>(true);
			}
		}

		/// <summary>
		/// Wires the buttons for play; the base makes CloseButton close the screen.
		/// </summary>
		protected virtual void GamePlayReset()
		{
			if (CloseButton != null)
			{
				CloseButton.onClick.AddListener(Close);
			}
		}
		#endregion

		#region Open / Close
		public virtual void Open()
		{
			OnScreenOpenStart();

			CanvasGroup.gameObject.SetActive(true);

			AnimateCanvasGroupAlpha(1f, GroupAnimationInDuration, GroupEaseIn);
			AnimateScreenSize(OpenedSize, ScreenAnimationInDuration, ScreenEaseIn, OnScreenOpenEnd);
		}

		public virtual void Close()
		{
			OnScreenCloseStart();

			CanvasGroup.interactable = false;

			AnimateCanvasGroupAlpha(0f, GroupAnimationOutDuration, GroupEaseOut);
			AnimateScreenSize(Vector3.zero, ScreenAnimationOutDuration, ScreenEaseOut, OnScreenCloseEnd);
		}

		public virtual void OpenDebug()
		{
			Open();
		}

		protected virtual void OnScreenOpenStart()
		{
		}

		protected virtual void OnScreenOpenEnd()
		{
			CanvasGroup.interactable = true;
		}

		protected virtual void OnScreenCloseStart()
		{
		}

		/// <summary>
		/// Hides the CanvasGroup object; this component's object stays active.
		/// </summary>
		protected virtual void OnScreenCloseEnd()
		{
			CanvasGroup.gameObject.SetActive(false);
		}
		#endregion

		#region Animation
		protected void AnimateCanvasGroupAlpha(float i_Alpha, float i_Duration, Ease i_Ease)
		{
			CanvasGroup.DOFade(i_Alpha, i_Duration).SetEase(i_Ease).SetUpdate(true);
		}

		protected void AnimateScreenSize(Vector3 i_Size, float i_Duration, Ease i_Ease, TweenCallback i_OnEnd)
		{
			Screen.DOScale(i_Size, i_Duration).SetEase(i_Ease).SetUpdate(true).OnComplete(i_OnEnd);
		}
		#endregion
	}
}
