using UnityEngine;

/// <summary>
/// One gameplay level's spawning data, loaded from Resources: its mission type, how long it lasts,
/// how many units of each enemy type it sends (by spawn id: soldier, commando, humvee, copter,
/// tank), and which spawn-point set of the scene it uses.
/// </summary>
public class LevelData : ScriptableObject
{
	public enum MissionType { StandAndDeliver, PointAtoB }

	public MissionType missionType;
	public float levelTime = 60f;
	public float startDelay = 2f;
	public int PABEscapeCount = 3;
	public int SADLevelPosition;
	public int PABLevelPosition;
	public int[] enemyCount = new int[5];
}
