namespace Sniper3DConstants
{
	/// <summary>The player's profile ("gang") as the game server sends it.</summary>
	public class GangBO
	{
		public string name;
		public int GangId;
		public float CashInHand;
		public int gold;
		public int experiencePoints;
		public int killPoints;
		public int CurrentEnergy, MaxEnergy;
		public int CurrentHealth, MaxHealth;
		/// <summary>Seconds to regain one health point.</summary>
		public float healthInterval;
	}
}
