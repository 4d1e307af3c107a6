using UnityEngine;

/// <summary>
/// On the player: keeps the health of the squad member being left and takes up the member being
/// switched to, with that member's health, gun and stats; the member's gun is the one in hand.
/// </summary>
public class SquadMemberInitializer : MonoBehaviour
{
	public void SaveSquadMemberData(ref SquadMemberData data)
	{
		data.currentHealth = GetComponent<PlayerScript>().playerCurrentHealth;
	}

	public void InitializeSquadMember(SquadMemberData data)
	{
		float health = data.currentHealth >= 0 ? data.currentHealth : SquadMembersStats.getInstance().getSquadMembersHealth(data.member);
		GetComponentInChildren<MouseLook>().updateGunAndSquadMember(data.member, health);
		GunHanddle guns = GetComponent<GunHanddle>();
		guns.SwitchGun(SquadMembersStats.getInstance().getSelectedGun(data.member) - 1);
		GameManager.Instance.hudScript.UpdateAmmo(guns.CurrentGun.Bullets, guns.CurrentGun.ClipSize);
	}
}
