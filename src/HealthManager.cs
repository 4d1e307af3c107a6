/*
 * Keeps a shared health fraction from 0 to 1 that refills with play time: Update adds frame time
 * to secondsPlayed, caps it at maxSecToRefillHealth and divides to get healthValue. The first
 * instance to Start becomes the static instance and persists across scenes, and later ones destroy
 * themselves. The static accessors forward to that instance, and only HealthValue checks that it
 * exists. Set, fill and deduct calls rewrite secondsPlayed so that the next Update continues from
 * the new level.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour
{
	/// <summary>
	/// Static, so every reader sees one fraction; HealthValue scales it by maxHealth for display.
	/// </summary>
	static float healthValue = 0f;
	static float healthValuePreviousSession = 0f;
	private float secondsPlayed = 0;
	private bool isReady = false;
	public float maxSecToRefillHealth = 6000;
	public float maxHealth = 100;

	private static HealthManager instance = null;

	private bool waitingForSync = true;

	public static float HealthValue
	{
		get
		{
			if (instance)
			{
				return healthValue * instance.maxHealth;
			}
			else
			{
				return 0.0f;
			}
		}
	}

	public static float HealthValueMax
	{
		get
		{
			return instance.maxHealth;
		}
	}

	public static float HealthPercentage
	{
		get
		{
			return healthValue;
		}
	}

	public static float RemainingSeconds
	{
		get
		{
			return (1 - healthValue) * instance.maxSecToRefillHealth;
		}
	}

	private void Awake()
    {
    	if (Application.platform == RuntimePlatform.Android)
    	{
			print("Hook for android");
    	}
    }

	// Use this for initialization
	void Start()
	{
		if (instance != null) 
		{
			Destroy(this.gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	// Update is called once per frame
	void Update ()
	{
		secondsPlayed += Time.deltaTime;
		// Clamps so health cannot pass full. waitingForSync clears once, when health is full and
		// values have been set, and is rearmed whenever health is below full.
		if (secondsPlayed >= maxSecToRefillHealth) 
		{
			// Health is full
			// Sync if this is the first time we hit the full health
			secondsPlayed = maxSecToRefillHealth;
			if (waitingForSync && isReady) 
			{
                waitingForSync = false;
			}
		}
        else
        {
            waitingForSync = true;
        }
     
		healthValue = secondsPlayed / maxSecToRefillHealth;
	}

	void FillHealthLocal()
	{
		// Fill the health locally
		secondsPlayed = maxSecToRefillHealth;
		healthValue = secondsPlayed / maxSecToRefillHealth;
	}

	/// <summary>
	/// Example: curH 30, maxH 100 and timeToFillOne 60 give secondsPlayed 1800,
	/// maxSecToRefillHealth 6000 and healthValue 0.3.
	/// </summary>
	void SetHealthLocal(float curH, float maxH, float timeToFillOne)
	{
        // Refill the health
        secondsPlayed = curH * timeToFillOne;
		maxHealth = maxH;
        maxSecToRefillHealth = maxH * timeToFillOne;
        healthValue = secondsPlayed / maxSecToRefillHealth;
		isReady = true;
		if (healthValue >= 0.99f)
		{
			waitingForSync = false;
		}
    }
    
    /// <summary>
    /// Keeps the current refill rate, since maxSecToRefillHealth / maxHealth is seconds per point.
    /// Example: the defaults 6000 and 100 give 60, so curH 50 sets secondsPlayed 3000 and
    /// healthValue 0.5.
    /// </summary>
    void SetHealthLocal(float curH)
    {
		// Refill the health
		secondsPlayed = curH * (maxSecToRefillHealth / maxHealth);
		healthValue = secondsPlayed / maxSecToRefillHealth;
		isReady = true;
		if (healthValue >= 0.99f)
		{
			waitingForSync = false;
		}
    }

	public static void FillHealth()
	{
		instance.FillHealthLocal();
	}

	public static void SetHealthValues(float curH, float maxH, float timeToFillOne)
	{
		instance.SetHealthLocal (curH, maxH, timeToFillOne);
	}

	public static void SetHealthValues(float curH)
	{
		instance.SetHealthLocal (curH);
	}


	bool DeductHealthLocal(float val)
	{
		healthValue -= (val / maxHealth);
		// Returns true only when health drops below zero, clamping it to 0. Otherwise
		// secondsPlayed is synced to the new fraction so that Update carries on from it.
		if (healthValue < 0.0f)
		{
			healthValue = 0.0f;
			return true;
		}
		else
		{
            secondsPlayed = maxSecToRefillHealth * healthValue;
			return false;
		}
	}

	public static bool DeductHealth(float val)
	{
		return instance.DeductHealthLocal (val);
	}
}
