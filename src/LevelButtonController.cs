/*
 * Sets up one mission button in the level list: init, called by LevelButtonsInitializer, shows the
 * unlocked or locked view from the player's XP, and a press hands the button back to that
 * initializer.
 */
using UnityEngine;

public class LevelButtonController : MonoBehaviour {
	public MissionType type;
	public int xp;
	public int kp;
	public GameObject currentState;
	public GameObject lockedState;
	LevelButtonsInitializer initHandler;
	public TextMesh[] missionNoTxt;
	public TextMesh[] KPCount;
	public Transform bar;

	//Data
	public int episode=1;
	public int unlockXP=1;
	public string message="Kill 2 Dragons.";
	public int reward=10;
	public bool isSniperLevel=true;
	/// <summary>
	/// The GameObject's name must be the mission number as an integer; if unlockXP exceeds
	/// currentXP the locked view names the previous mission, so a button named 5 reads Master
	/// Mission 4.
	/// </summary>
	public void init(int currentXP,LevelButtonsInitializer initalizer){
		initHandler=initalizer;
		xp=0;
		kp=0;
		if(unlockXP<=currentXP){

			currentState.SetActive(true);
			lockedState.SetActive(false);
			if(type==MissionType.StandAndDeliever){
				currentState.GetComponent<tk2dSprite>().SetSprite("level-type_01");
			}else{
				currentState.GetComponent<tk2dSprite>().SetSprite("level-type_02");
			}
			int nextUnlockingXP=unlockXP+xp*3;
			if(currentXP<nextUnlockingXP){
				// Progress is the share of the way from unlockXP to nextUnlockingXP, shown as a
				// whole percent and as the bar's x-scale.
				float progress=(float)(currentXP-unlockXP)/(float)(nextUnlockingXP-unlockXP);
				currentState.transform.Find("MasteryPercecntage").GetComponent<TextMesh>().text=(int)(progress*100)+"% Mastered";
				bar.localScale=new Vector3(progress, 1, 1);
			}
		}else{
			currentState.SetActive(false);
			lockedState.SetActive(true);
			lockedState.transform.Find("UnlockConditionText").GetComponent<TextMesh>().text="Master Mission "+(int.Parse(gameObject.name)-1)+"\n     To Unlock";
		}
		// KPCount must be at least as long as missionNoTxt, since both are read at the same index.
		for(int i=0;i<missionNoTxt.Length;i++){
			
			missionNoTxt[i].text="Mission "+gameObject.name;
			KPCount[i].text=kp.ToString();
		}
	}
	public enum MissionType{
		StandAndDeliever,AtoB
	}
	/// <summary>
	/// Works only after init has stored the initializer.
	/// </summary>
	void OnSerialHuntPressed(){
		initHandler.LevelSelected(this);
	}
}
