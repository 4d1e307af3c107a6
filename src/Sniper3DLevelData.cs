using System;

/// <summary>
/// One mission's briefing, reward and costs, as the mission window lists them and the briefing
/// screen shows them.
/// </summary>
[Serializable]
public class Sniper3DLevelData
{
	/// <summary>The target's picture, by index into the screens' target sprites.</summary>
	public enum ImageType { Soldier, Commando, Vehicle, Helicopter, Boss }

	public string Title;
	public string Objective;
	public string Target;
	public string Intel;
	public string WinCaseMessage;
	public string FailCaseMessage;
	/// <summary>The one-line order of the older mission list.</summary>
	public string Message1;
	/// <summary>The cash the mission pays.</summary>
	public int CashCost;
	public int MinimumXP;
	public int EnergyCost = 1;
	public ImageType imageType;
}
