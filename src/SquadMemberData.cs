using UnityEngine;

/// <summary>
/// One squad member's post: where the camera sits for it, which member it is, and the health it
/// had when the player last left it (below zero until then: the member starts at full health).
/// </summary>
public class SquadMemberData : MonoBehaviour
{
	public Transform mainCameraTransform;
	public SquadMembersStats.SquadMember member;
	public float currentHealth = -1;
}
