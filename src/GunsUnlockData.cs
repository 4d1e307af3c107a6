/// <summary>
/// The latest mission a player must have reached to buy each gun, by one-based gun id (entry 0 is
/// unused).
/// </summary>
public static class GunsUnlockData
{
	public static int[] _GunsUnlockData = { 0, 1, 1, 2, 3, 3, 4, 5, 5, 6, 7, 7, 8, 9, 9, 10, 11, 11, 12, 13, 13, 14, 15, 15, 16, 17, 17, 18, 19, 20 };
}
