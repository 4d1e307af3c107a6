using System.Collections.Generic;
using UnityEngine;
using Codes = ServerConstants.ResponceStatusCodes;

/// <summary>
/// The game server's leaderboard: keeps the player's total in step with the server, submits the
/// total after each mission, and fills the leaderboard screen of a period.
/// </summary>
public class LeaderBoardManager : SingeltonBase<LeaderBoardManager>
{
	/// <summary>Takes the player's score from the server as the local total the next mission adds to.</summary>
	public void GetPlayerScore()
	{
		ServerCallHandler.GetLeaderboard(this, 1, (code, msg, board, rewards, news) =>
		{
			if (code == Codes.Success)
			{
				PreferenceManager.setLeaderBoardScore((int)board.count);
			}
		});
	}

	/// <summary>Sends the player's new total.</summary>
	public void OnAddScoreToLeaderBorad(int score)
	{
		ServerCallHandler.SubmitLeaderboardScore(this, score, (code, msg) => ServerCallHandler.PrintMessageInLog("Leaderboard score " + score + ": " + code));
	}

	/// <summary>
	/// Fetches the board of the period (1 daily, 2 weekly, 3 monthly) for the leaderboard screen; a
	/// failed fetch shows the error screen, whose retry fetches again.
	/// </summary>
	public void ShowLeaderboard(int type)
	{
		ServerCallHandler.GetLeaderboard(this, type, (code, msg, board, rewards, news) =>
		{
			if (code != Codes.Success)
			{
				FindObjectOfType<ErrorScreenHandler>().ShowErrorScreen("COULD NOT CONNECT. PLEASE TRY AGAIN.", () => ShowLeaderboard(type));
				return;
			}
			double secs = type == 3 ? board.MonthlyRemainingSeconds : type == 2 ? board.WeeklyRemainingSeconds : board.dailyRemainingSeconds;
			FindObjectOfType<LeaderboardViewHandler>().SetupLeaderboard(board, secs, rewards, type, news);
		});
	}
}
