using UnityEngine;

/// <summary>
/// The missions of one mode (missions, bosses or assaults) in play order, read from
/// Resources/LevelInfo.
/// </summary>
public class Sniper3DLevelInfo : ScriptableObject
{
	public Sniper3DLevelData[] _LevelData;
}
