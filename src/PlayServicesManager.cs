using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Sends the player's totals to the Google Play Games leaderboards; nothing is sent while the
/// player is not signed in.
/// </summary>
public static class PlayServicesManager
{
	const string LeaderboardXP = "leaderboard_xp";
	const string LeaderboardKills = "leaderboard_kills";
	const string LeaderboardHunts = "leaderboard_hunts";

	public static void SubmitScoreXP(int xp) { SubmitScore(xp, LeaderboardXP); }
	public static void SubmitScoreKILLS(int kills) { SubmitScore(kills, LeaderboardKills); }
	public static void SubmitScoreHUNTS(int hunts) { SubmitScore(hunts, LeaderboardHunts); }

	static void SubmitScore(long score, string board)
	{
		if (!PlayGamesPlatform.Instance.localUser.authenticated)
		{
			return;
		}
		PlayGamesPlatform.Instance.ReportScore(score, board, success => Debug.Log("Play Games " + board + " " + score + ": " + success));
	}
}
