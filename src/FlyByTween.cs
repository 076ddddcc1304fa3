/*
 * Slides an element in from beyond one screen edge back to its own local position, and can slide
 * it out again. Initialize records the starting local X and Y once. Tween places the element at
 * the off-screen offset for TweenDirection and animates the matching axis home, while FlyOut
 * animates that axis out to the offset. OnEnable picks the mode from the flags, ToggleFly
 * alternates in and out, and OnDisable returns a flown-in element to its recorded position.
 */
using UnityEngine;
using DG.Tweening;

public class FlyByTween : MonoBehaviour {
    public bool IsAutomatic = true;
    public bool IsManual = false;
    public bool IsHidden = false;
    public bool StartOffScreen = false;

    public Ease TweenEase = Ease.OutElastic;
    public eSide TweenDirection = eSide.Right;
    public float TweenDuration = 0.5f;
    public float TweenDelay = 0f;
    public float OverShoot = 0f;
    public float EasePeriod = 10f;

    /// <summary>
    /// Offsets are 110% of the screen size so the element sits fully outside the view; they are
    /// computed in Awake, as the screen may not be read while the component is constructed.
    /// </summary>
    private float m_TopOffset;
    private float m_RightOffset;
    private float m_BottomOffset;
    private float m_LeftOffset;

    private float m_OrginalX;
    private float m_OrginalY;

    /// <summary>
    /// Set once, so later calls keep the first recorded position even if the element has since
    /// moved.
    /// </summary>
    private bool m_IsInitialized = false;
    /// <summary>
    /// True once Tween has run; it tells OnDisable to snap the element back to the recorded
    /// position.
    /// </summary>
    private bool m_IsEnabled = false;
    /// <summary>
    /// Starts false, so the first ToggleFly flies in.
    /// </summary>
    private bool m_IsFlyIn = false;

    public void Initialize()
    {
        if (!m_IsInitialized)
        {
            m_IsInitialized = true;

            m_OrginalX = this.transform.localPosition.x;
            m_OrginalY = this.transform.localPosition.y;

            if (StartOffScreen)
            {
                // A zero duration moves the element off-screen at once, after any TweenDelay, so
                // it starts out of view until flown in.
                FlyOut(0f);
            }
        }
    }

    protected void Awake()
    {
        m_TopOffset = Screen.height * 1.1f;
        m_RightOffset = Screen.width * 1.1f;
        m_BottomOffset = -Screen.height * 1.1f;
        m_LeftOffset = -Screen.width * 1.1f;
    }

    protected void OnEnable()
    {
        // A hidden element stays deactivated: nothing below may show or animate it.
        if (IsHidden)
        {
            this.gameObject.SetActive(false);
            return;
        }

        if (IsManual)
        {
            Initialize();
        }
        else if (IsAutomatic)
        {
            Initialize();
            Tween();
        }
    }
    protected void OnDisable()
    {
        // Returns a flown-in element to its recorded home when disabled, and clears the flag so
        // this happens once per Tween.
        if (m_IsEnabled)
        {
            this.transform.localPosition = new Vector3(m_OrginalX, m_OrginalY, this.transform.localPosition.z);
            m_IsEnabled = false;
        }
    }

    protected void OnDestroy()
    {
        // Only this element's slides are killed; the "Fly1" and "Fly2" ids are shared by every
        // instance.
        this.transform.DOKill();
    }

    public void ToggleFly()
    {
        if (!m_IsFlyIn)
        {
            FlyIn();
        }
        else
        {
            FlyOut();
        }

        m_IsFlyIn = !m_IsFlyIn;
    }
    public void FlyIn()
    {

        this.Initialize();
        // Killing first fires the OnKill of any running slide, which snaps that axis home before
        // Tween moves the element off-screen again.
        this.transform.DOKill();
        this.Tween();
    }

    public void FlyOut(float i_TweenDoration = -1f)
    {
        // -1 marks "use TweenDuration"; any other value, including 0, is used as given.
        if (i_TweenDoration == -1f)
        {
            i_TweenDoration = TweenDuration;
        }

        // Killing the running slide makes its OnKill snap the element home, so the exit starts
        // from the home position.
        this.transform.DOKill();

        // Top and Bottom slide out along Y, Right and Left along X.
        float moveTo = m_LeftOffset;

        // Unlisted eSide values keep the left offset set above. The exit lasts three times the
        // given duration and ignores Time.timeScale, so it still plays while time is paused.
        switch (TweenDirection)
        {
            case eSide.Top:
                moveTo = m_TopOffset;
                break;
            case eSide.Right:
                moveTo = m_RightOffset;
                break;
            case eSide.Bottom:
                moveTo = m_BottomOffset;
                break;
            case eSide.Left:
                moveTo = m_LeftOffset;
                break;
        }


        (TweenDirection == eSide.Top || TweenDirection == eSide.Bottom ? this.transform.DOLocalMoveY(moveTo, i_TweenDoration * 3f) : this.transform.DOLocalMoveX(moveTo, i_TweenDoration * 3f))
            .SetEase(TweenEase, OverShoot, EasePeriod)
            .SetDelay(TweenDelay)
            .SetUpdate(true);
    }

    public void Tween()
    {
        this.gameObject.SetActive(true);

        m_IsEnabled = true;

        // The slide starts from the off-screen offset, for example 1.1 × 1080 = 1188 for Right on
        // a 1080-wide screen, and moves the matching axis back to its recorded value.
        setObjectLocationOutOfScreen();

        if (TweenDirection == eSide.Right || TweenDirection == eSide.Left)
        {
            this.transform.DOLocalMoveX(m_OrginalX, TweenDuration)
                .SetEase(TweenEase, OverShoot, EasePeriod)
                .SetDelay(TweenDelay)
                .SetId("Fly1")
                .OnKill(delegate
                {
                    // OnKill also runs when a finished slide is auto-killed, so the axis ends
                    // exactly on the recorded value; it runs as well when FlyIn or FlyOut kill the
                    // slide early.
                    this.transform.localPosition = new Vector3(m_OrginalX, this.transform.localPosition.y, this.transform.localPosition.z);
                });
        }
        if (TweenDirection == eSide.Top || TweenDirection == eSide.Bottom)
        {
            this.transform.DOLocalMoveY(m_OrginalY, TweenDuration)
                .SetEase(TweenEase, OverShoot, EasePeriod)
                .SetDelay(TweenDelay)
                .SetId("Fly2")
                .OnKill(delegate
                {
                    this.transform.localPosition = new Vector3(this.transform.localPosition.x, m_OrginalY, this.transform.localPosition.z);
                });
        }
    }

    /// <summary>
    /// Uses the same offsets as FlyOut, so an element enters from the side it leaves by.
    /// </summary>
    private void setObjectLocationOutOfScreen()
    {

        switch (TweenDirection)
        {
            case eSide.Top:
                {
                    this.transform.SetPositionLocalY(m_TopOffset);
                    break;
                }
            case eSide.Right:
                {
                    this.transform.SetPositionLocalX(m_RightOffset);
                    break;
                }
            case eSide.Bottom:
                {
                    this.transform.SetPositionLocalY(m_BottomOffset);
                    break;
                }
            case eSide.Left:
                {
                    this.transform.SetPositionLocalX(m_LeftOffset);
                    break;
                }
        }
    }
}
