// Stand-in for the Tapdaq ads SDK: ads cost nothing and use no network. An ad "shows" at once (logged);
// a rewarded video shows at once and reports on the next frame that it was watched.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tapdaq
{
	/// <summary>The reward of a watched video; the scripts only receive it.</summary>
	public class TDVideoReward { }
}

public enum AdTypes { Interstitial, Video }

public delegate void RewardUserDelegate(Tapdaq.TDVideoReward reward);

public class TapdaqManager : MonoBehaviour
{
	static TapdaqManager instance;
	static readonly List<Action> due = new List<Action>();

	static TapdaqManager()
	{
		Engine.FrameHooks.Add(() => { Action[] now = due.ToArray(); due.Clear(); foreach (Action a in now) Engine.Guard(a); });
		Engine.ResetHooks.Add(due.Clear);
	}

	/// <summary>The scene's manager, made (kept across scenes) on first use if there is none.</summary>
	public static TapdaqManager Instance
	{
		get
		{
			if (instance == null) instance = FindObjectOfType<TapdaqManager>();
			if (instance == null)
			{
				var go = new GameObject("TapdaqManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<TapdaqManager>();
			}
			return instance;
		}
	}

	public void LoadAd(AdTypes type) => Debug.Log($"[Tapdaq] {type} ad loaded");
	public void ShowVideo() => Debug.Log("[Tapdaq] video ad shown");
	public void ShowInterstitial() => Debug.Log("[Tapdaq] interstitial ad shown");

	/// <summary>Shows a rewarded video; the next frame it calls back that the video was watched.</summary>
	public void LoadRewardedVideo(RewardUserDelegate onRewarded)
	{
		Debug.Log("[Tapdaq] rewarded video shown");
		due.Add(() =>
		{
			Debug.Log("[Tapdaq] rewarded video watched");
			onRewarded?.Invoke(new Tapdaq.TDVideoReward());
		});
	}
}
