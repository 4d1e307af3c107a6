/*
 * Holds fixed stat tables for four squad members and one gun choice per member, indexed by the
 * SquadMember enum value 0 to 3. Start seeds the stored gun choices with defaults when none are
 * saved, copies them into the static table, publishes the instance and keeps the object across
 * scene loads. Before Start runs, getInstance returns null.
 */
using UnityEngine;

public class SquadMembersStats : MonoBehaviour{
	private static SquadMembersStats instance = null;

	public Material[] SquadMemberMaterial;

	/// <summary>
	/// All tables are static and parallel: index i in each belongs to the member whose enum value
	/// is i, so each needs exactly four entries.
	/// </summary>
	private static int[] PriceCash = new int[] {10, 20, 30, 40};
	private static int[] PriceGold = new int[] {1, 2, 3, 4};
	private static int[] SquadMembersGun = new int[] { 1, 2, 3, 4};
	private static float[] SquadMembersAccuracy = new float[] { 60f, 75f, 90f, 100f };
	private static float[] SquadMembersHealth = new float[] { 100f, 120f, 150f, 200f };
	private static float[] SquadMembersMaxFOV = new float[] { 65f, 60f, 50f, 40f };

	public enum SquadMember {
		SHARPSHOOTER1 = 0 , SHARPSHOOTER2 = 1 , SHARPSHOOTER3 = 2, SHARPSHOOTER4 = 3
	}



	public static SquadMembersStats getInstance(){
		if (instance != null)
			return instance;
		return null;
	}

	/// <summary>
	/// ID is used as a raw index, so values outside 0 to 3 throw. The int price comes back widened
	/// to float.
	/// </summary>
	public float getSquadMembersPriceCash(int ID) {
		return PriceCash [ID];
	}

	public float getSquadMembersPriceGold(int ID)
	{
		return PriceGold[ID];
	}

	public float getSquadMembersMaxFOV(SquadMember squadMemberID)
	{
		return SquadMembersMaxFOV[(int)squadMemberID];
	}
	public float getSquadMembersAccuracy(SquadMember squadMemberID)
	{
		return SquadMembersAccuracy[(int)squadMemberID];
	}
	public float getSquadMembersHealth(SquadMember squadMemberID)
	{
		return SquadMembersHealth[(int)squadMemberID];
	}

	public int getSelectedGun(SquadMember squadMemberID){
		return SquadMembersGun [(int)squadMemberID];
	}

	/// <summary>
	/// Changes only the in-memory table; PreferenceManager is not written here.
	/// </summary>
	public void setSelectedGun(SquadMember squadMemberID,int selectedGun)
	{
		SquadMembersGun[(int)squadMemberID] = selectedGun;
	}

	public Material getMaterial(SquadMember squadMemberID)
	{
		return SquadMemberMaterial[(int)squadMemberID];
	}

	void Start(){
		// A stored gun of 0 for slot 0 is taken to mean nothing has been saved yet, so defaults 1
		// to 4 are written for all four slots.
		if (PreferenceManager.getGunForSquad (0) == 0) {
			PreferenceManager.setGunForSquad(0, 1);
			PreferenceManager.setGunForSquad(1, 2);
			PreferenceManager.setGunForSquad(2, 3);
			PreferenceManager.setGunForSquad(3, 4);
		}
		if (PreferenceManager.getGunForSquad (0) != 0) {
			SquadMembersGun [0] = PreferenceManager.getGunForSquad (0);
			SquadMembersGun [1] = PreferenceManager.getGunForSquad (1);
			SquadMembersGun [2] = PreferenceManager.getGunForSquad (2);
			SquadMembersGun [3] = PreferenceManager.getGunForSquad (3);
		}

		// If a second copy of this object runs Start after a scene load, it replaces the static
		// instance.
		instance = this;

		DontDestroyOnLoad(this.gameObject);
		
	}
}
