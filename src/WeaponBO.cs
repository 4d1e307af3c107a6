namespace Sniper3DConstants
{
	/// <summary>One weapon of the server's catalogue.</summary>
	public class WeaponBO
	{
		public int id;
		public string name;
		public int type;
		/// <summary>The currency: 1 cash, 2 gold.</summary>
		public int cash_god;
		public float buyingAmount;
		public int discount;
		public float discountedbuyingAmount;
		public float zoom;
	}
}
