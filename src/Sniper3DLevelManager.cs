using UnityEngine;

/// <summary>
/// Sets up the mission about to be played: its spawning data becomes the running level's
/// (LMC.currentLevelData) and its briefing and reward go into Constants for the gameplay screens.
/// The mission texts of the three modes are read from Resources/LevelInfo.
/// </summary>
public class Sniper3DLevelManager : MonoBehaviour
{
	Sniper3DLevelInfo missions, bosses, assaults;

	void Awake()
	{
		missions = Resources.Load<Sniper3DLevelInfo>("LevelInfo/Missions");
		bosses = Resources.Load<Sniper3DLevelInfo>("LevelInfo/Bosses");
		assaults = Resources.Load<Sniper3DLevelInfo>("LevelInfo/Assaults");
	}

	/// <summary>Sets up the mission: its spawning data, briefing, reward and target image. level counts from 0: 0 is the first mission, the tutorial level.</summary>
	public void LevelSelected(int level)
	{
		LMC.currentLevelData = LevelDataLoader.Instance.getLevelData(1, level);
		SetDetails(missions._LevelData[level]);
	}

	/// <summary>
	/// Uses the mode flags and one-based selected levels that LevelPlayScript has just set. A
	/// mission also gets its spawning data; endless has no briefing, so no mission's texts are kept.
	/// </summary>
	public void setLevelInfoInConstants()
	{
		if (Constants.IsBossLevelSelected)
			SetDetails(bosses._LevelData[Constants.Boss_Selected_Level - 1]);
		else if (Constants.IsAssaultSelected)
			SetDetails(assaults._LevelData[Constants.Assault_Selected_Level - 1]);
		else if (!Constants.IsEndlessSelected)
			LevelSelected(Constants.Selected_Level - 1);
		else
			Constants.MissionTitle = Constants.Objective = Constants.Target = Constants.Intel = Constants.WinMessage = Constants.FailMessage = null;
	}

	static void SetDetails(Sniper3DLevelData data)
	{
		LevelWinFail.setMissionDetails(data);
		Constants.TargetImageType = (int)data.imageType;
	}
}
