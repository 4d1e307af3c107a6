using UnityEngine;

/// <summary>
/// The older tk2d main menu. Its mission list (LevelButtonsInitializer) sends OnPlayButtonPressed
/// once a mission is chosen and stored in Constants.Selected_Level (one-based); the menu then
/// opens that mission's scene through the loading scene.
/// </summary>
public class MainMenu : MonoBehaviour
{
	void OnPlayButtonPressed()
	{
		Constants.LevelType = Sniper3DLevelWindow.LevelType.Level.ToString();
		SwitchScreenScript.Target = "Level" + (Constants.Selected_Level - 1);
		LevelWinFail.setMissionDetails(Resources.Load<Sniper3DLevelInfo>("LevelInfo/Missions")._LevelData[Constants.Selected_Level - 1]);
		LMC.currentLevelData = LevelDataLoader.Instance.getLevelData(1, Constants.Selected_Level - 1);
		Application.LoadLevel("LoadingScene");
	}
}
