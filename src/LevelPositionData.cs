using UnityEngine;

/// <summary>
/// One set of a scene's spawn points. On a Stand and Deliver mission every child of a parent is a
/// spawn point; on Point A to B each parent holds "Start" (s0, s1, ...) and "Exit" (e0, e1, ...),
/// paired by number.
/// </summary>
[System.Serializable]
public class LevelPositionData
{
	public GameObject SoldierSpawnPointParent;
	public GameObject TankSpawnPointParent;
	public GameObject CopterSpawnPointParent;
}
