using UnityEngine;

/// <summary>
/// The buy-gun tutorial of the gun shop, run by NewStoreScript after the third mission: a welcome
/// dialogue, then a pointer on the gun to choose, its buy button and its equip button, a
/// confirmation dialogue and finally the play button. Each step shows its own object and hides
/// the others; the other guns' buttons stay off from the gun choice to the end.
/// </summary>
public class GunBuyStoreTutorial : MonoBehaviour
{
	public GameObject WelcomeDialogue, GunSelection, GunBuy, GunEquip, BuyConfirmation, Play;
	public GameObject[] GunsButtons;

	public void enforceWelcomeDialogue() { ShowStep(WelcomeDialogue); }
	public void EnforceGunSelection() { ShowStep(GunSelection); SetGunsButtons(false); }
	public void EnforceGunBuy() { ShowStep(GunBuy); }
	public void EnforceGunEquip() { ShowStep(GunEquip); }
	public void EnforceGunBuyConfirmation() { ShowStep(BuyConfirmation); }
	public void enforcePlay() { ShowStep(Play); }
	public void DisableAll() { ShowStep(null); }
	public void SetGunsButtonsOn() { SetGunsButtons(true); }

	void ShowStep(GameObject step)
	{
		foreach (GameObject g in new[] { WelcomeDialogue, GunSelection, GunBuy, GunEquip, BuyConfirmation, Play })
			g.SetActive(g == step);
	}

	void SetGunsButtons(bool on)
	{
		foreach (GameObject g in GunsButtons)
			g.SetActive(on);
	}
}
