/*
 * Places the player at a start point picked by mission type and an index from lvlData, then starts
 * the player and enemy spawning from that point; while enabled, it also reacts to the
 * level-complete and continue events. setStartingPosition has to run before startMovement or
 * onContinuePressed, because both read currentStartPos, and only that method sets it. It sets it
 * only for StandAndDeliver and PointAtoB missions; any other type leaves the previous value in
 * place.
 */
using UnityEngine;

public class LevelSwitchHandler : MonoBehaviour
{
	private void OnEnable()
	{
		// Handlers are added here and removed in OnDisable, so a disabled handler gets neither
		// event.
		EnemySpawnManager.OnLevelCompleted += this.OnLevelComplete;
		LevelCompleteFailScript.OnContinuePressed += this.onContinuePressed;
	}

	private void OnDisable()
	{
		EnemySpawnManager.OnLevelCompleted -= this.OnLevelComplete;
		LevelCompleteFailScript.OnContinuePressed -= this.onContinuePressed;
	}

	private void Start()
	{
	}

	public void setStartingPosition()
	{
		LevelData.MissionType missionType = LMC.currentLevelData.missionType;
		if (missionType != LevelData.MissionType.StandAndDeliver)
		{
			if (missionType == LevelData.MissionType.PointAtoB)
			{
				this.posNumber = this.lvlData.PABLevelPosition;
				this.currentStartPos = this.PABstartingPos[this.posNumber];
				this.player.transform.position = this.currentStartPos.transform.position;
				this.player.transform.eulerAngles = this.currentStartPos.transform.eulerAngles;
			}
		}
		else
		{
			this.posNumber = this.lvlData.SADLevelPosition;
			this.currentStartPos = this.SADstartingPos[this.posNumber];
			this.player.transform.position = this.currentStartPos.transform.position;
			this.player.transform.eulerAngles = this.currentStartPos.transform.eulerAngles;
		}
	}

	public void startMovement()
	{
		this.player.directStart(this.currentStartPos.transform.position);
		this.levelSpawnManager.startSpawning();
	}

	private void Update()
	{
	}

	public void OnLevelComplete()
	{
		this.player.hideGuns();
		// Stores the selected level as the saved level number, which LevelSelection reads back on
		// its next enable to choose its lit slot.
		PreferenceManager.setLevelNumber(Constants.Selected_Level);
		this.player.controlScript.enabled = false;
		this.hud.lvlComplete();
	}

	public void onContinuePressed()
	{
		Constants.reset();
		this.currentStartPos.gameObject.SetActive(false);
		this.player.controlScript.enabled = true;
	}

	public PlayerScript player;

	public HudScript hud;

	public Transform[] SADstartingPos;

	public Transform[] PABstartingPos;

	public EnemySpawnManager levelSpawnManager;

	public LevelData lvlData;

	private int posNumber;

	private Transform currentStartPos;
}
