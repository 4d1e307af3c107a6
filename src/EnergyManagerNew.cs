/*
 * Tracks a regenerating energy pool saved in PlayerPrefs, along with the wall-clock moment the app
 * last went away. Energy regrows at totalEnergy / secondsToFillEnergy units per second. Start and
 * resume-from-pause credit the time spent away, and Update adds one second's worth while the game
 * runs. Every increase is clamped to totalEnergy. Pause and quit stamp the away time that the next
 * Start or resume reads.
 */
using UnityEngine;
using System;

public class EnergyManagerNew : SingeltonBase<EnergyManagerNew>
{
    public float totalEnergy = 10;
    public float secondsToFillEnergy = 6000;
    public float energyPerLevel = 1;
    /// <summary>
    /// Cache refreshed by every read or write of CurrentEnergy; Update and EnergyPercentage read it
    /// directly instead of the property.
    /// </summary>
    float currentEnergy = 10;

    public float CurrentEnergy {
        get {
            if (!PlayerPrefs.HasKey("current_energy"))
            {
                // The first read seeds a literal 10, which is not tied to totalEnergy.
                PlayerPrefs.SetFloat("current_energy", 10);
            }
            currentEnergy = PlayerPrefs.GetFloat("current_energy");
            return currentEnergy;
        }

        set {
            currentEnergy = value;
            PlayerPrefs.SetFloat("current_energy", currentEnergy);
        }
    }
    public DateTime TimeAtAppClose {
        get {
            if (!PlayerPrefs.HasKey("time_app_close"))
            {
                // Seeding with the current time makes the first measured time away zero.
                PlayerPrefs.SetString("time_app_close", DateTime.Now.ToBinary().ToString());
            }
            timeAtAppClose = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("time_app_close")));
            return timeAtAppClose;
        }

        set {
            timeAtAppClose = value;
            PlayerPrefs.SetString("time_app_close", timeAtAppClose.ToBinary().ToString());
        }
    }

    float time;
    DateTime timeAtAppClose;

	// Use this for initialization
    void Start()
    {
        Debug.Log("EMN >> Start");
        float timeSinceLastPlayed = (float)(DateTime.Now - TimeAtAppClose).TotalSeconds;
        // With the defaults one unit takes 6000 / 10 = 600 s, so 1200 s away adds 2 units before
        // the clamp.
        CurrentEnergy += timeSinceLastPlayed / (secondsToFillEnergy / totalEnergy);
        if (CurrentEnergy > totalEnergy)
        {
            CurrentEnergy = totalEnergy;
        }
        time = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // Checks the cached field and fires at most once per second of game time, adding 1/600 of
        // a unit with the defaults.
        if (currentEnergy < totalEnergy && (Time.time - time) > 1)
        {
            time = Time.time;
            AddEnergy(1 / (secondsToFillEnergy / totalEnergy));
        }
    }

    public void DeductEnergy(float value)
    {
        // When energy is short nothing is deducted and nothing reports it, so callers can check
        // HasEnoughEnergy first.
        if (CurrentEnergy >= value)
        {
            CurrentEnergy -= value;
        }
    }

    public void RefillEnergy()
    {
        CurrentEnergy = totalEnergy;
    }

    public void AddEnergy(float value)
    {
        CurrentEnergy += value;
        if (CurrentEnergy > totalEnergy)
        {
            CurrentEnergy = totalEnergy;
        }
    }

    public float SecsToMaxEnergy()
    {
        // Example: 7 of 10 units leaves (10 - 7) * 600 = 1800 seconds.
        return (totalEnergy - CurrentEnergy) * (secondsToFillEnergy / totalEnergy);
    }

    public TimeSpan TimeSpanToMaxEnergy()
    {
        // The cast drops fractional seconds before converting to ticks.
        return new TimeSpan(((long)SecsToMaxEnergy()) * TimeSpan.TicksPerSecond);
    }

    public bool HasEnoughEnergy(float value)
    {
        return CurrentEnergy >= value;
    }

    public bool IsEnergyFull()
    {
        // Exact float equality; the clamps assign totalEnergy itself, so a capped pool compares
        // equal.
        return CurrentEnergy == totalEnergy;
    }

    public float EnergyPercentage()
    {
        return currentEnergy / totalEnergy;
    }

    void OnApplicationPause(bool isPause)
    {
        Debug.Log("EMN >> OnApplicationPause " + isPause);
        if (isPause)
        {
            TimeAtAppClose = DateTime.Now;
        }
        else
        {
            float timeSinceLastPlayed = (float)(DateTime.Now - TimeAtAppClose).TotalSeconds;
            // The time away is counted once: Start, which follows this call at launch, finds none.
            TimeAtAppClose = DateTime.Now;
            CurrentEnergy += timeSinceLastPlayed / (secondsToFillEnergy / totalEnergy);
            if (CurrentEnergy > totalEnergy)
            {
                CurrentEnergy = totalEnergy;
            }
        }
    }

    void OnApplicationQuit()
    {
        Debug.Log("EMN >> OnApplicationQuit");
        TimeAtAppClose = DateTime.Now;
    }
}
