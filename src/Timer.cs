/*
 * Counts down per-frame timers driven by a single persistent TimerManager. A DummyTimer does
 * nothing until StartTimer. While it runs, each Update fires OnStart on the first frame, OnTick
 * every frame and OnComplete when time runs out, then reloads the delay, so the timer repeats
 * unless disposed. TimerManager queues new timers, updates every listed one each frame and drops
 * those marked for disposal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DummyTimer
{
    private float m_InitDelay;

    public bool IsRunning { get; private set; }
    public float TimeLeft { get; private set; }
    public float TimePassed { get; private set; }

    /// <summary>
    /// TimePassed is not reset on completion, so for a repeating 2 second timer Progress reads 1.5
    /// after three seconds.
    /// </summary>
    public float Progress { get { return TimePassed / m_InitDelay; } }

    public bool ShouldBeDisposed;
    public Action OnComplete;
    public Action OnStart;
    public Action OnTick;

    public DummyTimer(Action onFinish, float delay, bool disposeOnFinish = true)
    {
        this.OnComplete += onFinish;
        this.TimeLeft = this.m_InitDelay = delay;

        // Appending Dispose makes the timer one-shot: it stops and is removed after its first
        // completion.
        if (disposeOnFinish)
        {
            this.OnComplete += this.Dispose;
        }
    }

    public void Update()
    {
        if (!IsRunning)
        {
            return;
        }

        // Fires on the first running frame, while TimePassed is still about zero after StartTimer.
        if (OnStart != null && Mathf.Approximately(TimePassed, 0f))
        {
            OnStart();
        }

        TimePassed += Time.deltaTime;
        TimeLeft -= Time.deltaTime;

        if (OnTick != null)
        {
            OnTick();
        }

        if (TimeLeft > 0)
        {
            return;
        }

        if (OnComplete != null)
        {
            OnComplete();
        }

        // The reload ignores overshoot: with a 1 second delay and 0.3 second frames, TimeLeft runs
        // 0.7, 0.4, 0.1, -0.2, completes on the fourth frame and restarts at 1.
        TimeLeft = m_InitDelay;
    }

    public void Dispose()
    {
        IsRunning = false;
        ShouldBeDisposed = true;
    }

    void OnDestroy()
    {
        OnComplete = null;
    }

    public void StartTimer(float delay)
    {
        TimePassed = 0;
        this.m_InitDelay = TimeLeft = delay;
        IsRunning = true;
    }

    public void Restart()
    {
        StartTimer(this.m_InitDelay);
    }

    public void Stop()
    {
        TimePassed = 0;
        IsRunning = false;
    }
}

public class TimerManager : MonoBehaviour
{

    private static TimerManager _instance;

    protected TimerManager()
    {
    }

    protected static TimerManager Instance
    {
        get
        {
            // When no instance exists yet, the getter builds a GameObject and adds the component;
            // its Awake stores the component and keeps it across scene loads.
            if (_instance != null)
            {
                return _instance;
            }

            var go = new GameObject("TimerManager");
            _instance = go.AddComponent<TimerManager>();

            return _instance;
        }
        private set
        {
            _instance = value;
        }
    }

    protected List<DummyTimer> Timers = new List<DummyTimer>();
    protected List<DummyTimer> TimersToAdd = new List<DummyTimer>();

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        // New timers join only here, before the loop, so a callback that creates a timer does not
        // change Timers while it is being enumerated; such a timer first updates on the next
        // frame.
        if (TimersToAdd.Count > 0)
        {
            Timers.AddRange(TimersToAdd);
            TimersToAdd.Clear();
        }

        foreach (var timer in Timers)
        {
            timer.Update();
        }

        // Removing after the loop lets a callback dispose timers, including its own, without
        // disturbing the iteration.
        Timers.RemoveAll(timer => timer.ShouldBeDisposed);
    }

    public static DummyTimer Create(Action onFinish, float delay, bool disposeOnFinish = true)
    {
        var timer = new DummyTimer(onFinish, delay, disposeOnFinish);
        Instance.TimersToAdd.Add(timer);
        return timer;
    }

    public static DummyTimer CreateAndStart(Action onFinish, float delay, bool disposeOnFinish = true)
    {
        var timer = Create(onFinish, delay, disposeOnFinish);
        timer.StartTimer(delay);

        return timer;
    }

    /// <summary>
    /// Disposes the listed timers, which Update removes after its loop, so a timer's callback may
    /// call it; timers still queued in TimersToAdd are added on the next update.
    /// </summary>
    public static void DisposeAll()
    {
        Instance.Timers.ForEach(timer => timer.Dispose());
    }
}
