using UnityEngine;

/// <summary>
/// The gun shop's swipe hint, shown while the store tutorial has not been done: a hand that
/// shows the player to swipe through the weapons, gone at the first touch.
/// </summary>
public class Sniper3DMenuTutorialManager : MonoBehaviour
{
	public GameObject WeaponSwipeHint;

	public void ForceWeaponSwipe()
	{
		WeaponSwipeHint.SetActive(true);
	}

	void Update()
	{
		if (WeaponSwipeHint.activeSelf && Input.GetMouseButtonDown(0))
			WeaponSwipeHint.SetActive(false);
	}
}
