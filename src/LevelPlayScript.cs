/*
 * Starts a level from the menu: it charges energy, stores the chosen mode's level in Constants,
 * sets the scene target for SwitchScreenScript and loads the loading scene, or opens the energy
 * screen when energy is short. The mode comes from the first Constants flag that is set, checked
 * in the order sniper level, boss, assault, endless, with the highest unlocked sniper level as the
 * fallback.
 */
using UnityEngine;

public class LevelPlayScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnLevelPlay() {

        int Cost = 1;

        // Boss levels cost 2 energy and every other mode costs 1; the same Cost is both checked
        // and deducted.
        if (Constants.IsBossLevelSelected)
            Cost = 2;

        if (SingeltonBase<EnergyManagerNew>.Instance.HasEnoughEnergy(Cost))
        {
            SingeltonBase<EnergyManagerNew>.Instance.DeductEnergy(Cost);

            if (SoundManager.GetInstance())
            {
                SoundManager.GetInstance().Play(SoundManager.Sound.GUNRELOAD);
            }

            SingeltonBase<GAManager>.Instance.LogDesignEvent("Level" + Constants.Selected_Level);

            if (Constants.IsLevelSelected)
            {
                Constants.Selected_Level = SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel;
                setLevelInfo();
                // Target uses the level number minus one, so a selected sniper level of 5 gives
                // "Level4"; the boss and assault branches follow the same pattern.
                SwitchScreenScript.Target = "Level" + (SingeltonBase<LevelInfoManager>.Instance.SelectedSniperLevel - 1);
            }
            else if (Constants.IsBossLevelSelected)
            {
                Constants.Boss_Selected_Level = SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel;
                setLevelInfo();
                SwitchScreenScript.Target = "Boss" + (SingeltonBase<LevelInfoManager>.Instance.SelectedBossLevel - 1);
            }
            else if (Constants.IsAssaultSelected)
            {
                Constants.Assault_Selected_Level = SingeltonBase<LevelInfoManager>.Instance.SelectedAssaultLevel;
                setLevelInfo();
                SwitchScreenScript.Target = "Assault" + (SingeltonBase<LevelInfoManager>.Instance.SelectedAssaultLevel - 1);
            }
            else if (Constants.IsEndlessSelected)
            {
                setLevelInfo();
                SwitchScreenScript.Target = "Endless";

            }
            else
            {
                // When no mode flag is set, the highest unlocked sniper level is played.
                Constants.Selected_Level = SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel;
                setLevelInfo();
                SwitchScreenScript.Target = "Level" + (SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel - 1);
            }
            Application.LoadLevel("LoadingScene");
        }

        else
        {
            MainMenuManager.Instance.OnEnergyPressed();
        }
	}

    void setLevelInfo()
    {
        // Each branch stores its level in Constants before calling this, and this expects a
        // Sniper3DLevelManager in the scene.
        var manager = FindObjectOfType<Sniper3DLevelManager>();
        manager.setLevelInfoInConstants();
    }
}
