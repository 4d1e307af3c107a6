/*
 * Persistent progress timer that fills from 0 to 1 over maxSecToCompleteTimer seconds, counting
 * both play time and real time spent away. Update adds frame time. Pausing or quitting saves the
 * fraction under id. Resuming rebuilds the seconds from the saved fraction plus the time since
 * PreferenceManager's game close time. On Android, Awake runs the resume path at once so a fresh
 * launch restores progress.
 */
using UnityEngine;
using System;

public class GenericTimer : MonoBehaviour
{

    /// <summary>
    /// Fraction from 0 to 1 of the fill; TimerValue scales it by maxTimerValue.
    /// </summary>
    float timerValue;
    float timerValuePreviousSession;
    float secondsPlayed;
    public float maxSecToCompleteTimer = 600f;
    public float maxTimerValue = 100f;
    public string id = "null";

    public string ID
    {
        get { return id; }
        set { id = value; }
    }

    public float TimerValue
    {
        get { return timerValue * maxTimerValue; }
    }

    public float TimerValueMax
    {
        get { return maxTimerValue; }
    }

    public float TimerPercentage
    {
        get { return timerValue; }
    }

    public float RemainingSeconds
    {
        // Example: 300 s played of 600 gives 0.5, TimerValue 50 and 300 remaining seconds.
        get { return (1 - timerValue) * maxSecToCompleteTimer; }
    }

    void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            print("Hook for android");
            this.OnApplicationPause(false);
        }
    }

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {
        secondsPlayed += Time.deltaTime;

        if (secondsPlayed > maxSecToCompleteTimer)
        {
            secondsPlayed = maxSecToCompleteTimer;
        }

        timerValue = secondsPlayed / maxSecToCompleteTimer;
    }
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            PreferenceManager.setGenericTimerValue(id, timerValue);
        }
        else
        {
            print("OnApplicationResume");
            timerValuePreviousSession = PreferenceManager.getGenericTimerValue(id);

            // Example: a saved 0.25 of 600 gives 150 s; 10 minutes closed adds 600 s, and the
            // clamp caps the total at 600, a full timer.
            secondsPlayed = maxSecToCompleteTimer * timerValuePreviousSession;

            DateTime closeTime = PreferenceManager.getGameCloseTime();
            // MinValue means no close time was recorded, so no away time is added.
            if (closeTime != DateTime.MinValue)
            {
                secondsPlayed += (float)((DateTime.Now - closeTime).TotalSeconds);
            }

            if (secondsPlayed > maxSecToCompleteTimer)
            {
                secondsPlayed = maxSecToCompleteTimer;
            }

            timerValue = secondsPlayed / maxSecToCompleteTimer;
        }
    }

    void FillTimerLocal()
    {
        secondsPlayed = maxSecToCompleteTimer;

        timerValue = secondsPlayed / maxSecToCompleteTimer;

        PreferenceManager.setGenericTimerValue(id, timerValue);
    }

    public void FillTimer()
    {
        FillTimerLocal();
    }

    void OnApplicationQuit()
    {
        PreferenceManager.setGenericTimerValue(id, timerValue);

    }
}
