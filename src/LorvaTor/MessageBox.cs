/*
 * Shows one message with up to four buttons, set up per call by a fluent MessageBoxConfig. Open
 * starts a coroutine on the menu manager that waits until m_IsAvailable is true. It then claims
 * the box, writes the text, applies size, position and backdrop, wires the button listeners and
 * animates the box in. Buttons listed as closing also call Close. When the close ends, the box
 * hides itself, becomes available again and drops its listeners, which lets a waiting open go
 * ahead. Config callbacks fire at open start and end and at close start and end.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using System.Collections;

namespace LorvaTor
{
    public class MessageBox : MenuScreenBase
    {
        [HeaderAttribute("References")]
        [NotNull, ReadOnly]
        public Text MessageText;
        [NotNull, ReadOnly]
        public Image Background;

        [HeaderAttribute("Callbacks")]
        [NotNull, ReadOnly]
        public Button Ok, Yes, No, Next;

        /// <summary>
        /// Cache for m_Buttons. It is filled from Ok, Yes, No and Next on first use, and again if
        /// it is null or empty.
        /// </summary>
        Button[] _Buttons;

        Button[] m_Buttons
        {
            get
            {
                if (_Buttons == null || _Buttons.Length == 0)
                {
                    _Buttons = new Button[] { Ok, Yes, No, Next };
                }
                return _Buttons;
            }
        }

        [ShowInInspector, ReadOnly]
        MessageBoxConfig CurrentMessageBoxConfig;

        /// <summary>
        /// True while no message is claimed. OpenCoroutine waits on it and clears it.
        /// OnScreenCloseEnd sets it back, and so does OnSetSizeEnd after an animated resize.
        /// </summary>
        [ShowInInspector, ReadOnly]
        bool m_IsAvailable = true;

        /// <summary>
        /// Inspector value used only by the debug SetSize and reset buttons.
        /// </summary>
        [BoxGroup("Debug", true)]
        public float Size = 1f;

        [BoxGroup("Debug", true)]
        public Vector2 Position = Vector2.zero;

        protected override int GetExecutionOrder()
        {
            return -2098;
        }

        /// <summary>
        /// Looks up each child by name under CanvasGroup, so the hierarchy must use exactly these
        /// names. The backdrop is the Image on the CanvasGroup object itself.
        /// </summary>
        protected override void SetRefs()
        {
            base.SetRefs();

            Background = CanvasGroup.GetComponent<Image>();

            MessageText = CanvasGroup.transform.FindDeepChild<Text>("Message Text");
            Ok = CanvasGroup.transform.FindDeepChild<Button>("Ok Button");
            Yes = CanvasGroup.transform.FindDeepChild<Button>("Yes Button");
            No = CanvasGroup.transform.FindDeepChild<Button>("No Button");
            Next = CanvasGroup.transform.FindDeepChild<Button>("Next Button");
        }

        /// <summary>
        /// Fades alpha to 1 and scales Screen to OpenedSize. When IsAnimateIn is false, both
        /// durations are 0, so the box appears at once. OnScreenOpenEnd runs when the size tween
        /// completes.
        /// </summary>
        public override void Open()
        {
            OnScreenOpenStart();

            CanvasGroup.gameObject.SetActive(true);

            AnimateCanvasGroupAlpha(1f, CurrentMessageBoxConfig.IsAnimateIn ? GroupAnimationInDuration : 0f, GroupEaseIn);
            AnimateScreenSize(OpenedSize, CurrentMessageBoxConfig.IsAnimateIn ? ScreenAnimationInDuration : 0f, ScreenEaseIn, OnScreenOpenEnd);
        }

        protected override void OnScreenOpenStart()
        {
            base.OnScreenOpenStart();

            CurrentMessageBoxConfig.OnOpenStartCallback.InvokeSafe();
        }

        protected override void OnScreenOpenEnd()
        {
            base.OnScreenOpenEnd();

            CurrentMessageBoxConfig.OnOpenEndCallback.InvokeSafe();
        }

        /// <summary>
        /// Interaction is turned off before the fade-out so that no button can fire while the box
        /// closes. The scale goes to zero, and OnScreenCloseEnd runs when that tween ends.
        /// </summary>
        public override void Close()
        {
            OnScreenCloseStart();

            CanvasGroup.interactable = false;

            AnimateCanvasGroupAlpha(0f, CurrentMessageBoxConfig.IsAnimateOut ? GroupAnimationOutDuration : 0f, GroupEaseOut);
            AnimateScreenSize(Vector3.zero, CurrentMessageBoxConfig.IsAnimateOut ? ScreenAnimationOutDuration : 0f, ScreenEaseOut, OnScreenCloseEnd);
        }

        protected override void OnScreenCloseStart()
        {
            base.OnScreenCloseStart();

            CurrentMessageBoxConfig.OnCloseStartCallback.InvokeSafe();
        }

        /// <summary>
        /// The box is hidden, freed and cleared before the close-end callback runs. An Open called
        /// from that callback therefore finds m_IsAvailable true and shows straight away.
        /// </summary>
        protected override void OnScreenCloseEnd()
        {
            base.OnScreenCloseEnd();

            gameObject.SetActive(false);
            m_IsAvailable = true;
            clearAllListeners();

            CurrentMessageBoxConfig.OnCloseEndCallback.InvokeSafe();
        }

        /// <summary>
        /// Default config: only Ok is shown, and every button closes the box.
        /// </summary>
        public static MessageBoxConfig Builder()
        {
            MessageBoxConfig messageBoxConfig = new MessageBoxConfig(
                eMessageBoxButtons.Ok,
                eMessageBoxButtons.Ok | eMessageBoxButtons.Yes | eMessageBoxButtons.No | eMessageBoxButtons.Next
            );

            return messageBoxConfig;
        }

        /// <summary>
        /// Uses the Builder defaults, so the message shows a single Ok button that closes it.
        /// </summary>
        public void Open(string i_Message)
        {
            Open(i_Message, Builder());
        }

        /// <summary>
        /// The object is activated first, so its references are set on the first open. The
        /// coroutine runs on the menu manager, which stays active, so a queued open is not stopped
        /// when OnScreenCloseEnd hides this object.
        /// </summary>
        public void Open(string i_Message, MessageBoxConfig i_MessageBoxConfig)
        {
            gameObject.SetActive(true);

            MenuManager.StartCoroutine(OpenCoroutine(i_Message, i_MessageBoxConfig));
        }

        /// <summary>
        /// Calls made while a message is up wait here until that message finishes closing.
        /// </summary>
        public IEnumerator OpenCoroutine(string i_Message, MessageBoxConfig i_MessageBoxConfig)
        {
            if (!m_IsAvailable)
            {
                yield return new WaitUntil(() => m_IsAvailable);
            }

            // The box is claimed with no yield between the check and this line, so a call that
            // finds it free takes it in the same step.
            m_IsAvailable = false;
            // Activated again because a close that ended during the wait hides the object.
            gameObject.SetActive(true);
            MessageText.text = i_Message;
            CurrentMessageBoxConfig = i_MessageBoxConfig;

            SetMessageBoxExtras(i_MessageBoxConfig);
            SetButtons(i_MessageBoxConfig);

            Open();
        }

        /// <summary>
        /// SetSize is called with no flags here, so it only updates OpenedSize, and Open then
        /// scales to it. A config Size of 0.8 scales Screen to (0.8, 0.8, 0.8).
        /// </summary>
        public void SetMessageBoxExtras(MessageBoxConfig i_MessageBoxConfig)
        {
            SetBgModalActive(i_MessageBoxConfig.IsBgModalActive);
            SetSize(i_MessageBoxConfig.Size);
            SetPosition(i_MessageBoxConfig.LocalPosition);
        }

        public void SetBgModalActive(bool i_Active)
        {
            Background.enabled = i_Active;
        }

        /// <summary>
        /// The optional message replaces the text only when it is non-empty. All old listeners are
        /// removed first, so each open starts from a clean set for the four buttons.
        /// </summary>
        public void SetButtons(MessageBoxConfig i_MessageBoxConfig, string i_Message = "")
        {
            if (i_Message != string.Empty)
            {
                MessageText.text = i_Message;
            }

            clearAllListeners();

            addListener(Ok, i_MessageBoxConfig.OkButtonCallBack, eMessageBoxButtons.Ok, i_MessageBoxConfig);
            addListener(Yes, i_MessageBoxConfig.YesButtonCallBack, eMessageBoxButtons.Yes, i_MessageBoxConfig);
            addListener(No, i_MessageBoxConfig.NoButtonCallBack, eMessageBoxButtons.No, i_MessageBoxConfig);
            addListener(Next, i_MessageBoxConfig.NextButtonCallBack, eMessageBoxButtons.Next, i_MessageBoxConfig);
        }

        /// <summary>
        /// Listener order: the caller's callback runs first, then Close, then a handler that
        /// removes every listener from this button. A button is shown only if its flag is set in
        /// ActiveButtons. With Ok|Yes, Yes gives (Ok|Yes)&amp;Yes == Yes and is shown, while No
        /// gives 0 and is hidden.
        /// </summary>
        void addListener(Button i_Button, UnityAction i_ButtonCallback, eMessageBoxButtons i_ButtonType, MessageBoxConfig i_MessageBoxConfig)
        {
            i_Button.AddListener(i_ButtonCallback);

            if ((i_MessageBoxConfig.ClosingButtons & i_ButtonType) == i_ButtonType)
            {
                i_Button.AddListener(() => Close());
                i_Button.AddListener(() => i_Button.onClick.RemoveAllListeners());
            }

            i_Button.gameObject.SetActive((i_MessageBoxConfig.ActiveButtons & i_ButtonType) == i_ButtonType);
        }

        /// <summary>
        /// Buttons that are still null are skipped, for example before SetRefs has found them.
        /// </summary>
        void clearAllListeners()
        {
            foreach (var button in m_Buttons)
            {
                if (button != null)
                {
                    button.onClick.RemoveAllListeners();
                }
            }
        }

        /// <summary>
        /// OpenedSize is always updated. With i_Animate, the box is locked, not available and not
        /// interactable, until the scale tween ends. Otherwise, i_SetWithoutAnimation scales Screen
        /// right away. With neither flag, the new size waits for the next Open. i_Animate wins when
        /// both flags are set.
        /// </summary>
        public void SetSize(float i_Size, bool i_Animate = false, bool i_SetWithoutAnimation = false)
        {
            OpenedSize = Vector3.one * i_Size;

            if (i_Animate)
            {
                m_IsAvailable = CanvasGroup.interactable = false;

                AnimateScreenSize(OpenedSize, ScreenAnimationInDuration, ScreenEaseIn, OnSetSizeEnd);
            }
            else if (i_SetWithoutAnimation)
            {
                Screen.localScale = Vector3.one * i_Size;
            }
        }

        /// <summary>
        /// Completion of the animated resize: the box becomes available and interactable again.
        /// </summary>
        void OnSetSizeEnd()
        {
            m_IsAvailable = CanvasGroup.interactable = true;
        }

        /// <summary>
        /// Moves Screen at once. The Vector2 becomes a Vector3 with z set to 0.
        /// </summary>
        public void SetPosition(Vector2 i_LocalPosition)
        {
            Screen.transform.localPosition = i_LocalPosition;
        }

        #region Debug
        /// <summary>
        /// Opens "Test" with only the Next button, which also closes it.
        /// </summary>
        [Button, BoxGroup("Debug", true)]
        public override void OpenDebug()
        {
            Open("Test", Builder().SetClosingButtons(eMessageBoxButtons.Next).SetActiveButtons(eMessageBoxButtons.Next));
        }

        [Button, BoxGroup("Debug", true)]
        void SetSize()
        {
            SetSize(Size, true);
        }

        [Button, BoxGroup("Debug", true)]
        void SetPosition()
        {
            SetPosition(Position);
        }

        [Button, BoxGroup("Debug", true)]
        void ResetSizeAndPosition()
        {
            Size = 1f;
            Position = Vector2.zero;

            SetPosition();
            SetSize();
        }

        [Button, BoxGroup("Debug", true)]
        public void ToggleBgModal()
        {
            SetBgModalActive(CurrentMessageBoxConfig.ToggleBgModal().IsBgModalActive);
        }
        #endregion Debug
    }

    /// <summary>
    /// Per-message settings, each setter returning this so that calls can be chained. The defaults
    /// are backdrop on, in and out animations on, size 1 and position zero. The button fields are
    /// flag sets tested bit by bit.
    /// </summary>
    public class MessageBoxConfig
    {
        public eMessageBoxButtons ActiveButtons;
        public eMessageBoxButtons ClosingButtons;

        public UnityAction OkButtonCallBack;
        public UnityAction YesButtonCallBack;
        public UnityAction NoButtonCallBack;
        public UnityAction NextButtonCallBack;

        public UnityAction OnOpenStartCallback;
        public UnityAction OnOpenEndCallback;
        public UnityAction OnCloseStartCallback;
        public UnityAction OnCloseEndCallback;

        public bool IsBgModalActive = true;
        public bool IsAnimateIn = true;
        public bool IsAnimateOut = true;
        public float Size = 1f;
        public Vector2 LocalPosition = Vector3.zero;


        /// <summary>
        /// With no arguments, only Ok is shown and every button closes the box.
        /// </summary>
        public MessageBoxConfig(eMessageBoxButtons i_ActiveButtons = eMessageBoxButtons.Ok, eMessageBoxButtons i_ClosingButtons = eMessageBoxButtons.Ok | eMessageBoxButtons.Yes | eMessageBoxButtons.No | eMessageBoxButtons.Next)
        {
            ActiveButtons = i_ActiveButtons;
            ClosingButtons = i_ClosingButtons;
        }

        public MessageBoxConfig SetSize(float i_Size)
        {
            Size = i_Size;

            return this;
        }

        public MessageBoxConfig SetLocalPosition(float i_X, float i_Y)
        {
            LocalPosition = new Vector2(i_X, i_Y);

            return this;
        }

        public MessageBoxConfig SetIsAnimateIn(bool i_IsActive)
        {
            IsAnimateIn = i_IsActive;

            return this;
        }

        public MessageBoxConfig SetIsAnimateOut(bool i_IsActive)
        {
            IsAnimateOut = i_IsActive;

            return this;
        }

        /// <summary>
        /// Goes through SetBgModalActive, so the flip and the plain set change the same field.
        /// </summary>
        public MessageBoxConfig ToggleBgModal()
        {
            SetBgModalActive(!IsBgModalActive);

            return this;
        }

        public MessageBoxConfig SetBgModalActive(bool i_IsActive)
        {
            IsBgModalActive = i_IsActive;

            return this;
        }

        public MessageBoxConfig SetActiveButtons(eMessageBoxButtons i_ActiveButtons)
        {
            ActiveButtons = i_ActiveButtons;

            return this;
        }

        public MessageBoxConfig SetClosingButtons(eMessageBoxButtons i_ClosingButtons)
        {
            ClosingButtons = i_ClosingButtons;

            return this;
        }

        public MessageBoxConfig SetOkButtonCallBack(UnityAction i_OkButtonCallBack)
        {
            OkButtonCallBack = i_OkButtonCallBack;

            return this;
        }

        public MessageBoxConfig SetYesButtonCallBack(UnityAction i_YesButtonCallBack)
        {
            YesButtonCallBack = i_YesButtonCallBack;

            return this;
        }

        public MessageBoxConfig SetNoButtonCallBack(UnityAction i_NoButtonCallBack)
        {
            NoButtonCallBack = i_NoButtonCallBack;

            return this;
        }

        public MessageBoxConfig SetNextButtonCallBack(UnityAction i_NextButtonCallBack)
        {
            NextButtonCallBack = i_NextButtonCallBack;

            return this;
        }

        public MessageBoxConfig SetOnOpenStartCallback(UnityAction i_OnOpenedCallback)
        {
            OnOpenStartCallback = i_OnOpenedCallback;

            return this;
        }

        public MessageBoxConfig SetOnOpenEndCallback(UnityAction i_OnOpenedCallback)
        {
            OnOpenEndCallback = i_OnOpenedCallback;

            return this;
        }

        public MessageBoxConfig SetOnCloseStartCallback(UnityAction i_OnClosedCallback)
        {
            OnCloseStartCallback = i_OnClosedCallback;

            return this;
        }

        public MessageBoxConfig SetOnCloseEndCallback(UnityAction i_OnClosedCallback)
        {
            OnCloseEndCallback = i_OnClosedCallback;

            return this;
        }
    }
}
