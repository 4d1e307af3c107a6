/*
 * Shows only the sniper picked in saved preferences, or the rewarded-video pick when that flag is
 * set. It hides every entry in Snipers and then activates the one whose index matches. Awake
 * publishes the static instance before Start makes the first selection.
 */
using UnityEngine;

public class MenuPlayerGunEquipment : MonoBehaviour
{
    public static MenuPlayerGunEquipment instance = null;

    public GameObject[] Snipers;

    void Start()
    {
        OnSelectedSniper();
    }

    void Awake()
    {
        instance = this;
    }

    public void OffAllSniper()
    {
        for (int i = 0; i < Snipers.Length; i++)
        {
            Snipers[i].SetActive(false);
        }

    }

    public void OnSelectedSniper()
    {
        OffAllSniper();

        int specific_sniper = PreferenceManager.getSelectedGun();

        if (Constants.GotGunFromRewardedVideo)
        {
            
            specific_sniper = PreferenceManager.getSelectedSniperRewarded();

        }
        // An index outside Snipers leaves every sniper hidden.
        for (int i = 0; i < Snipers.Length; i++)
        {
            if (i == specific_sniper)
            {
                Snipers[i].SetActive(true);
            }
        }

    }
}
