/*
 * Runs a timed gift whose deadline, GiftTime, is kept in the stored game data. Each core loop
 * update compares the deadline with the current time and either refreshes the countdown text and
 * progress or marks the gift ready once. Claiming a ready gift, after the tutorial is finished,
 * moves the deadline forward by MinutesToAdd and schedules a notification. The debug buttons move
 * the deadline to test both states.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using LorvaTor;

public class GiftBase : LifeCycleAttacher, ICoreLoopEvents
{
    #region Fields
    /// <summary>
    /// Between 0 and 1 while the remaining time is at most MinutesToAdd, and set to 1 once the gift
    /// is ready.
    /// </summary>
    [ShowInInspector]
    [BoxGroup("Time")]
    [ReadOnly]
    [Header("Progress")]
    [Tooltip("Percentage from 0 - 1")]
    protected float m_ProgressPercentage;

	/// <summary>
	/// Set once by GiftReady and cleared by ResetGiftTime, so GiftReady does not repeat every
	/// frame.
	/// </summary>
	[PropertyOrder(-20)]
	[ReadOnly]
	public bool IsGiftEnabled;

    [ShowInInspector]
    [BoxGroup("Time")]
    [ReadOnly]
    protected string m_TimeRemainingText;

	/// <summary>
	/// Written by OnCoreLoop_Update before WaitingForGift reads it, so it must be refreshed first.
	/// </summary>
	protected System.TimeSpan deltaTime;
    #endregion

    #region Setter/Getter's

    /// <summary>
    /// Reads and writes go straight to StorageData, so the deadline lasts as long as the stored
    /// data does.
    /// </summary>
    [PropertyOrder(-10)]
	[BoxGroup("Time")]
	[ShowInInspector]
	[ReadOnly]
	private System.DateTime GiftTime
	{
		get { return StorageManager.StorageData.GiftTime;}
		set { StorageManager.StorageData.GiftTime = value;}
	}
	
	[BoxGroup("Time")]
	public float MinutesToAdd = 60;
    #endregion

    #region MonoBehaviourFunctions
    public virtual void OnCoreLoop_Awake()
    {
    }
    
    public virtual void OnCoreLoop_Start()
    {        
    }
    
    public virtual void OnCoreLoop_End()
    {
    }

	public virtual void OnCoreLoop_Update()
    {
        deltaTime = GiftTime - System.DateTime.Now;
        // A deadline at or before now counts as ready; for example, 30 seconds left gives 0.5
        // minutes and keeps waiting.
        if (deltaTime.TotalMinutes > 0)
        {
            WaitingForGift();
        }
        else if (!IsGiftEnabled)
        {
            GiftReady();
        }
    }

    public virtual void OnCoreLoop_FixedUpdate()
    {
        
    }
    #endregion

    #region Gift System
    protected virtual void WaitingForGift()
    {
        // Update timer, in whole minutes however long the wait
        m_TimeRemainingText = string.Format("{0}:{1}", ((int)deltaTime.TotalMinutes).ToString("00"), deltaTime.Seconds.ToString("00"));
        // With MinutesToAdd 60 and 15 minutes left, progress is (60 - 15) / 60 = 0.75.
        m_ProgressPercentage = (float)((MinutesToAdd - deltaTime.TotalMinutes) / MinutesToAdd);
    }

    protected virtual void GiftReady()
    {
        IsGiftEnabled = true;
        m_TimeRemainingText = "CLAIM!";
        m_ProgressPercentage = 1;
    }

    public void ClaimGift()
    {
        // Both conditions must hold; otherwise only an error is logged and the timer is left
        // alone.
        if (IsGiftEnabled && StorageManager.StorageData.IsTutorialFinished){
            GrantGift();
        }else{
            Debug.LogError("GIFT NOT READY");
        }
    }

    public void GrantGift()
    {
        // Reset gift timer. 
        ResetGiftTime();           
    }
    
    public virtual void ResetGiftTime()
    {
        // Update GiftTime according to the TimeToAdd plus curent time
        GiftTime = System.DateTime.Now.AddMinutes(MinutesToAdd);
        
        // Scheduled before the flag is cleared, using MinutesToAdd and not the remaining time.
        SetNotification ();

        // Updates flags accordinly
        IsGiftEnabled = false;
    }

    private void SetNotification()
    {
        if (StorageManager.StorageData.IsNotificationAllowed)
        {
            Debug.Log("Set Notification Allowed and Scheduling");
            StorageManager.StorageData.IsNotificationAllowed = true;
            // Adds 0.25 minutes, so with MinutesToAdd 60 the notice is scheduled for 60 minutes
            // and 15 seconds.
            NotificationsManager.ScheduleGift(MinutesToAdd + 0.25f);
        }
    }
    
    #region Debug
	[BoxGroup("Debug")]
	void Grant()
	{
		GrantGift();
	}
	
	[BoxGroup("Debug")]
	void SetHalfTime()
	{
		// With MinutesToAdd 60, the deadline becomes 30 minutes ahead, so progress shows about
		// 0.5.
		this.GiftTime = System.DateTime.Now.AddMinutes(MinutesToAdd * 0.5f);
		
	}
	
	[BoxGroup("Debug")]
	void ResetTimer()
	{
		// A deadline of now makes the next update see no time left and call GiftReady.
		this.GiftTime = System.DateTime.Now;		
	}
    #endregion

    #endregion

}
