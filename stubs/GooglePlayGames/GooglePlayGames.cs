// Stand-in for Google Play Games services: the scripts only switch its debug log on. The player is
// never signed in.
namespace GooglePlayGames.OurUtils
{
	public static class Logger
	{
		public static bool DebugLogEnabled;
	}
}
