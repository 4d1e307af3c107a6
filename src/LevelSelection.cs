using UnityEngine;

/// <summary>
/// Level map page showing twelve slots: slots before the current level are cleared, the current one
/// is clickable and pulses, later ones are locked.
/// </summary>
public class LevelSelection : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
		if (Constants.LevelSwitchFromMenu)
		{
			LeanTween.moveLocalY(base.gameObject, 0f, this.tweenTime).setEase(LeanTweenType.easeOutBack);
		}
		else
		{
			LeanTween.moveLocalY(base.gameObject, -270f, this.tweenTime).setEase(LeanTweenType.easeOutBack);
		}
		this.currentLevel = PreferenceManager.getLevelNumber();
		// Slot index is currentLevel % 12 - 1, so level 5 lights slot 4 and level 14 lights slot
		// 1; the page repeats every twelve levels. Slots before (currentLevel - 1) % 12 are cleared.
		for (int i = 0; i < 12; i++)
		{
			if (i < (this.currentLevel - 1) % 12)
			{
				this.levels[i].GetComponent<Collider>().enabled = false;
				this.levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(2);
				this.levels[i].gameObject.GetComponentInChildren<TextMesh>().text = string.Empty;
				LeanTween.cancel(this.levels[i]);
			}
			else if (i == this.currentLevel % 12 - 1)
			{
				this.levels[i].GetComponent<Collider>().enabled = true;
				this.levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(0);
				this.levels[i].gameObject.GetComponentInChildren<TextMesh>().text = this.currentLevel.ToString();
				// The pulse loops until LeanTween.cancel on a later enable, when this slot is no
				// longer current; a pulse left from an earlier enable is cancelled first.
				LeanTween.cancel(this.levels[i]);
				LeanTween.scale(this.levels[i].gameObject, new Vector3(1.2f, 1.2f, 1f), 0.3f).setLoopPingPong();
			}
			else if (i > this.currentLevel % 12 - 1)
			{
				this.levels[i].GetComponent<Collider>().enabled = false;
				this.levels[i].gameObject.GetComponent<tk2dSprite>().SetSprite(5);
				this.levels[i].gameObject.GetComponentInChildren<TextMesh>().text = string.Empty;
				LeanTween.cancel(this.levels[i]);
			}
		}
		// For multiples of twelve the index above is -1: the loop clears slots 0 to 10 and locks
		// slot 11, so slot 11 is made current here instead (level 12 or 24 lights the last slot).
		if (this.currentLevel % 12 == 0)
		{
			this.levels[11].GetComponent<Collider>().enabled = true;
			this.levels[11].gameObject.GetComponent<tk2dSprite>().SetSprite(0);
			Debug.Log("CurrentLevel" + this.currentLevel);
			this.levels[11].gameObject.GetComponentInChildren<TextMesh>().text = this.currentLevel.ToString();
			LeanTween.scale(this.levels[11].gameObject, new Vector3(1.2f, 1.2f, 1f), 0.3f).setLoopPingPong();
		}
	}

	/// <summary>
	/// The object is deactivated before the slide-out tween starts, so the tween sets the resting
	/// position for the next enable rather than playing visibly.
	/// </summary>
	public void onBack()
	{
		base.gameObject.SetActive(false);
		if (Constants.LevelSwitchFromMenu)
		{
			LeanTween.moveLocalY(base.gameObject, 538.4f, this.tweenTime).setEase(LeanTweenType.easeOutBack);
		}
		else
		{
			LeanTween.moveLocalY(base.gameObject, 270.4f, this.tweenTime).setEase(LeanTweenType.easeOutBack);
		}
	}

	/// <summary>
	/// From the menu this loads a scene; in-game it hands control back to the result screen and
	/// hides the map.
	/// </summary>
	public void onLevelButton()
	{
		if (Constants.LevelSwitchFromMenu)
		{
			Constants.Current_Scene = Constants.Android_Scene.LOADING;
			Application.LoadLevel("LoadingScene");
		}
		else
		{
			LeanTween.moveLocalY(base.gameObject, 270.4f, this.tweenTime).setEase(LeanTweenType.easeOutBack);
			this.LevelScript.OnNext();
			this.LevelScript.OtherRoot.SetActive(true);
			base.gameObject.SetActive(false);
		}
	}

	public GameObject[] levels;

	public float tweenTime;

	private int currentLevel;

	public LevelCompleteFailScript LevelScript;
}
