using UnityEngine;

/// <summary>
/// Holds inspector references to the rewarded-ad and congratulations panels and has no behaviour of
/// its own.
/// </summary>
public class MainMenuBG : MonoBehaviour {

	public AnimateTweenUsingPositionArray rewardedAD;
	public AnimateTweenUsingPositionArray congratualtionsPanel;

	void Start () {
      
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
