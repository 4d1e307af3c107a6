/// <summary>The player's standing on one period of the game server's leaderboard.</summary>
public class LeaderBoard
{
	/// <summary>The player's score.</summary>
	public long count;
	/// <summary>Seconds until the daily, weekly and monthly periods end.</summary>
	public double dailyRemainingSeconds, WeeklyRemainingSeconds, MonthlyRemainingSeconds;
	/// <summary>Players with a score.</summary>
	public long TotalUserCount;
	/// <summary>The lowest score still in the top 1, 5, 20 and 50 percent.</summary>
	public long Top1Percent, Top5Percent, Top20Percent, Top50Percent;
}
