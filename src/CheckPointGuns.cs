/*
 * Each time the object is enabled, shows only the gun model that matches the gun selection saved
 * in PreferenceManager, hides the other four, and stores the shown one in CurrentGunObj.
 */
using UnityEngine;

public class CheckPointGuns : MonoBehaviour {

    public GameObject Gun1, Gun2, Gun3, Gun4, Gun5;

    /// <summary>
    /// Holds the 1-based gun selection read on enable.
    /// </summary>
    private int CurrentGun;
    private GameObject CurrentGunObj;
    private void Start()
    {

    }
    private void Update()
    {

    }
    /// <summary>
    /// Runs on every enable, so a selection changed while the object was disabled takes effect the
    /// next time it is shown.
    /// </summary>
    private void OnEnable()
    {
        

        CurrentGun = PreferenceManager.getSelectedGun();
        
        // Only values 1 to 5 are handled. Any other value leaves all five guns in their current
        // active state and leaves CurrentGunObj unchanged.
        switch (CurrentGun)
        {
            case 1:
                Gun1.SetActive(true);
                CurrentGunObj = Gun1;
                Gun2.SetActive(false);
                Gun3.SetActive(false);
                Gun4.SetActive(false);
                Gun5.SetActive(false);
                break;
            case 2:
                Gun2.SetActive(true);
                CurrentGunObj = Gun2;
                Gun1.SetActive(false);
                Gun3.SetActive(false);
                Gun4.SetActive(false);
                Gun5.SetActive(false);
                break;
            case 3:
                Gun3.SetActive(true);
                CurrentGunObj = Gun3;
                Gun2.SetActive(false);
                Gun1.SetActive(false);
                Gun4.SetActive(false);
                Gun5.SetActive(false);
                break;
            case 4:
                Gun4.SetActive(true);
                CurrentGunObj = Gun4;
                Gun2.SetActive(false);
                Gun3.SetActive(false);
                Gun5.SetActive(false);
                Gun1.SetActive(false);
                break;
            case 5:
                Gun5.SetActive(true);
                CurrentGunObj = Gun5;
                Gun4.SetActive(false);
                Gun2.SetActive(false);
                Gun3.SetActive(false);
                Gun1.SetActive(false);
                break;
        }
    }

    public void HideCheckPointGun()
    {

    }

}
