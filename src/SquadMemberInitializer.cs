using UnityEngine;

/// <summary>
/// On the player: keeps the health of the squad member being left and takes up the member being
/// switched to, with that member's health, gun and stats.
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
	}
}
