/*
 * Static helpers shared across game code: random numbers, range and growth math, in-place
 * shuffles, pause control, settings-gated audio, a cached player lookup, a counting text
 * animation, subsequence generation and level data loading. Pause state lives in isPausedVar and
 * GAME_TIMESCALE; pauseGame and resumeGame change both together with Time.timeScale, and
 * PauseRoutine polls GAME_TIMESCALE.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class Methods
{
	public static float GAME_TIMESCALE = 1f;
	public static bool isSoundEnabled = true;
	public static bool isMusicEnabled = true;
	public static bool isPausedVar = false;
	private static GameObject playerObj = null;

	public static int getRandomNumber(int pRange)
	{
		return UnityEngine.Random.Range(0, pRange);
	}

	/// <summary>
	/// The upper bound is excluded, so (3, 7) returns 3 to 6.
	/// </summary>
	public static int getRandomNumber(int pMin, int pMax)
	{
		int range = pMax - pMin;
		int randNum = UnityEngine.Random.Range(0, range);
		return pMin + randNum;
	}

    public static float getPercentage(float min, float max, float current)
    {
        // Fraction of the way from min to max. Example: min 10, max 20 and current 15 give 1 -
        // (-5)/(-10) = 0.5.
        return 1 - (min - current) / (min - max);
    }

    public static float getIncrementValue(float min, float max, float current, float step)
    {
        // Geometric curve. Example: min 2, max 8 and step 2 give factor 0.5, so current 0, 1 and 2
        // return 2, 1 and 0.5.
        float factor = Mathf.Pow((min / max), (1f / step));
        return min * Mathf.Pow(factor, current);
    }



	/// <summary>
	/// Fisher–Yates in place: each pass swaps the last unshuffled slot with a random index at or
	/// below it. Lists of 0 or 1 items stay as they are.
	/// </summary>
	public static void Shuffle(List<GameObject> list) {
		System.Random random = new System.Random();
		
		int n = list.Count;
		while (n > 1) {
			n--;
			int k = random.Next(n + 1);
			GameObject value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}	

	public static void Shuffle(int[] list) 
	{
		System.Random random = new System.Random();
		
		int n = list.Length;
		while (n > 1) {
			n--;
			int k = random.Next(n + 1);
			int value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}

	public static void Shuffle(GameObject[] list) 
	{
		System.Random random = new System.Random();
		
		int n = list.Length;
		while (n > 1) {
			n--;
			int k = random.Next(n + 1);
			GameObject value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}

	/// <summary>
	/// Returns null when time scale is 1 or the object is inactive, since StartCoroutine fails on
	/// inactive objects. Otherwise callers can yield on the result until time scale is back to 1.
	/// </summary>
	public static Coroutine _sync(MonoBehaviour onBehaviour)
	{
		if (GAME_TIMESCALE == 1f)
			return null;

		if (!onBehaviour.gameObject.activeSelf)
			return null;

		return onBehaviour.StartCoroutine(PauseRoutine());
	}
	
	public static IEnumerator PauseRoutine() 
	{
		while (Methods.GAME_TIMESCALE != 1f) 
		{
			yield return new WaitForFixedUpdate();
		}
		yield return new WaitForEndOfFrame();
	}

	public static bool isPaused()
	{
		return isPausedVar;
	}

	
	/// <summary>
	/// Returns the flag after the call, so this is always true; resumeGame likewise always returns
	/// false.
	/// </summary>
	public static bool pauseGame()
	{
        if (!isPausedVar)
        {
            isPausedVar = true;
            GAME_TIMESCALE = 0f;
            Time.timeScale = GAME_TIMESCALE;
        }
        return (isPausedVar);
	}

	public static bool resumeGame()
	{
        if (isPausedVar)
        {
            isPausedVar = false;
            GAME_TIMESCALE = 1f;
            Time.timeScale = GAME_TIMESCALE;
        }
        return (isPausedVar);
	}

	public static float getAngle(Vector2 destVect, Vector2 startVect)
	{
		float dx = destVect.x - startVect.x;
        float dy = destVect.y - startVect.y;
        return Mathf.Atan2(dy, dx);
	}
	

	public static float Sign(float number)
	{
		return number < 0 ? -1 : (number > 0 ? 1 : 0);
	}
	
	public static void UpdateText(Text txt, string txtStr)
	{        
    }

	public static void playSound(AudioSource sound)
	{
        if (!PreferenceManager.getSoundStatus())
        {
            return;
        }

		if(sound == null)
		{
			return;
		}

		if(isSoundEnabled && !sound.isPlaying)
		{
			sound.Play();
		}
	}

    public static void playPoolSound(GameObject soundObj)
    {
        if (!PreferenceManager.getSoundStatus())
        {
            return;
        }
        soundObj.PlaySound();
    }

	public static void stopSound(AudioSource sound)
	{
		if(sound == null)
		{
			return;
		}
		sound.Stop();
	}

	public static void playMusic(AudioSource sound)
	{
		if(sound == null)
		{
			return;
		}

		if(isMusicEnabled)
		{
			sound.Play();
		}
	}

	public static void stopMusic(AudioSource sound)
	{
		if(sound == null)
		{
			return;
		}
		sound.Stop();
	}

	public static GameObject getPlayer()
	{
		if(playerObj == null)
		{
			// The player is cached. Unity's null check also treats a destroyed cached player as
			// null, so it is looked up again.
			playerObj = GameObject.FindGameObjectWithTag("Player").gameObject;
		}

		return playerObj;
	}

	public static void AnimateText(MonoBehaviour mono, TextMesh txt, int from, int to, float time)
	{
		mono.StartCoroutine(animateTextCoroutine(txt, from, to, time));
	}
	
	/// <summary>
	/// The text updates after each yielded frame. The last step can overshoot, so the exact target
	/// is written at the end.
	/// </summary>
	private static IEnumerator animateTextCoroutine(TextMesh txt, float from, float to, float time)
	{
		float speed = (to - from) / time;
		
		if (speed > 0) 
		{
			while (from < to) 
			{
				from += speed * Time.deltaTime;
				yield return null;
				txt.text = ((int)from).ToString();
			}
		}
		else
		{
			while (from > to) 
			{
				from += speed * Time.deltaTime;
				yield return null;
				txt.text = ((int)from).ToString();
			}
		}
		
		txt.text = ((int)to).ToString();
	}

	/// <summary>
	/// Builds every non-empty subsequence in original order, not just contiguous runs: each step
	/// adds the previous character, then appends the current one to every entry so far. For "abc"
	/// this gives a, ab, b, ac, abc, bc, c, which the sort turns into a, b, c, ac, bc, ab, abc. An
	/// empty string throws on the last index.
	/// </summary>
	public static List<string> generateSubset(string val)
	{
		string originalStr = val;
		// Generate all the sub-strings of the Initial String
		List<string> strList = new List<string>();

		for(int i=1; i<originalStr.Length; i++)
		{
			strList.Add(originalStr[i-1].ToString());
			
			List<string> tempStrList = new List<string>();
			
			for(int j=0; j<strList.Count; j++)
			{
				string comboStr = strList[j] + originalStr[i];
				tempStrList.Add(comboStr);
			}
			
			strList.AddRange(tempStrList);
		}
		
		strList.Add(originalStr[originalStr.Length-1].ToString());
		
		strList = SelectionSort(strList);

		return strList;
	}

    /// <summary>
    /// Sorts in place by length only, shortest first; equal lengths may change order, as in the
    /// example above.
    /// </summary>
    public static List<string> SelectionSort(List<string> list)
    {
        int i;
        for (int j = 0; j < (list.Count - 1); j++)
        {
            int index = j;
            for (i = j + 1; i < list.Count; i++)
            {
                if (list[i].Length < list[index].Length)
                    index = i;
            }
            string smallerValue = list[j];
            list[j] = list[index];
            list[index] = smallerValue;
        }

        return list;
    }

    public static int calculateSum(int[] arr)
    {
        int sum = 0;

        for (int i = 0; i < arr.Length; i++)
        {
            sum += arr[i];
        }

        return sum;
    }

	public static LevelData loadAndGetLevelData(int epi, int lvl)
	{
		// Loads a name such as EP1LVL3 for epi 1 and lvl 3; Resources.Load gives null if the asset
		// is missing.
		return Resources.Load<LevelData>("LevelData/" + "EP" + epi + "LVL" + lvl);
	}
}
