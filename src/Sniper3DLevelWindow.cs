/// <summary>
/// The mission window's modes; only their names are used, as Constants.LevelType and in analytics.
/// </summary>
public class Sniper3DLevelWindow
{
	public enum LevelType { Level, Boss, Survival, Assault }
}
