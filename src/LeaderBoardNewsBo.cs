/// <summary>A leaderboard notice for the player, shown once in the reward popup.</summary>
public class LeaderBoardNewsBo
{
	public string message;
}
