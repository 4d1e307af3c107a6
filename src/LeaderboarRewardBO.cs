/// <summary>A reward of the leaderboard, as the server lists them; the screen shows its fixed reward panels.</summary>
public class LeaderboarRewardBO
{
}
