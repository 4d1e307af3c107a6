/*
 * When a collider tagged "PlayerSheild" enters this trigger, the HUD zoom is toggled and this
 * collider is turned off, so it fires only once. On level 4, the squad-change tutorial button is
 * also forced if that tutorial has not been done yet.
 */
using UnityEngine;

public class TutorialSheildDisable : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other) 
    {
        if (other.CompareTag("PlayerSheild") )
        {
            FindObjectOfType<HudScript>().ToggleZoom();
            GetComponent<Collider>().enabled = false;

            if (Constants.Selected_Level - 1 == 3)
            {
                if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughSquadChangeTutorial())
                {
                    FindObjectOfType<Sniper3DGameplayTutorialManager>().ForceSquadMemberChangeButton();
                }
            }
        }
    }
}
