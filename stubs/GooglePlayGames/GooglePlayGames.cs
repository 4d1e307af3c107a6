// Stand-in for Google Play Games services: the scripts only switch its debug log on. The player is
// never signed in.
namespace GooglePlayGames.OurUtils
{
	public static class Logger
	{
		public static bool DebugLogEnabled;
	}
}

namespace GooglePlayGames
{
	/// <summary>The Play Games platform; its local user is never signed in, so a score report fails.</summary>
	public class PlayGamesPlatform
	{
		class LocalUser : UnityEngine.SocialPlatforms.ILocalUser { public bool authenticated => false; }
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
		public UnityEngine.SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();
		public void ReportScore(long score, string board, System.Action<bool> callback)
		{
			UnityEngine.Debug.Log($"[PlayGames] not signed in: score {score} for {board} not sent");
			callback?.Invoke(false);
		}
	}
}
