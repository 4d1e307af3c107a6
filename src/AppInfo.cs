namespace Sniper3DConstantsAndroid
{
	/// <summary>The app and build the Android game reports to the game server with each call.</summary>
	public static class AppInfo
	{
		public const int AppType = 2600;
		public const int BuildType = 1;
	}
}
