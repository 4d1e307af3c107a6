using UnityEngine;

/// <summary>
/// Reads the spawning data of a mission from Resources/LevelData/EP{episode}LVL{level}.json.
/// </summary>
public class LevelDataLoader : SingeltonBase<LevelDataLoader>
{
	/// <summary>episode counts from 1 and level from 0; null for a mission with no data.</summary>
	public LevelData getLevelData(int episode, int level)
	{
		return Resources.Load<LevelData>("LevelData/EP" + episode + "LVL" + level);
	}
}
