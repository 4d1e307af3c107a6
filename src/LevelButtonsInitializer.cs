/*
 * Builds the mission list from its children and copies a picked mission into shared game state
 * before starting play.
 */
using UnityEngine;

public class LevelButtonsInitializer : MonoBehaviour {
	int selectedLevel;
	public TextMesh message;
	public TextMesh reward;
	public tk2dUIScrollableArea scroll;
	public Transform content;
	ScaleAnimation anim;

	void Start(){
		selectedLevel=PreferenceManager.getLevelNumber();
		int xp=Constants.getPlayerXp();
		int cnt=transform.childCount;
		// Every child must carry a LevelButtonController, which gets the same player XP and this
		// initializer.
		for (int i = 0; i < cnt; i++) {
			transform.GetChild(i).GetComponent<LevelButtonController>().init(xp,this);
		}
	}
	
	public void LevelSelected(LevelButtonController info)
	{
		// The mission number comes from the button's GameObject name.
		selectedLevel=int.Parse(info.gameObject.name);
		message.text=info.message;
		reward.text=info.reward.ToString();
		Constants.CashReward=info.reward;
		Constants.Level_Message=info.message;
		Constants.Level_XP=info.xp;
		Constants.Selected_Level=selectedLevel;
		Constants.CurrentLevelRequiresSniper=info.isSniperLevel;
		// Level data is fetched with a zero-based index, so mission 1 reads entry 0.
		LevelData data= LevelDataLoader.Instance.getLevelData(Constants.CURRENT_EPISODE,selectedLevel-1);
		// The flow string grows by one mission tag on each selection.
		Constants.EventFlowString2=Constants.EventFlowString2+":Mission"+selectedLevel;
		SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventFlowString2);
		FindObjectOfType<MainMenu>().SendMessage("OnPlayButtonPressed");
	}
	public void setScrollPos(LevelButtonController info){
		Vector3 pos=content.position;Vector3 objPos=info.transform.position;
		pos.y=0;pos.z=0;
		objPos.y=0;objPos.z=0;
		// Only horizontal distance counts; with 300 units between content and button and a content
		// length of 1200, the scroll value becomes 0.25.
		scroll.Value=Vector3.Distance(pos, objPos)/scroll.ContentLength;
	}
}
