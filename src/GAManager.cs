using GameAnalyticsSDK;

/// <summary>
/// Sends the game's analytics events (design, progression and business) to GameAnalytics.
/// </summary>
public class GAManager : SingeltonBase<GAManager>
{
	public void LogDesignEvent(string eventName)
	{
		GameAnalytics.NewDesignEvent(eventName);
	}

	public void LogProgressionEvent(GAProgressionStatus status, string progression1, string progression2, string progression3, int score)
	{
		GameAnalytics.NewProgressionEvent(status, progression1, progression2, progression3, score);
	}

	/// <summary>A purchase: the amount in cents (USD), what was bought, and the store's receipt.</summary>
	public void LogBusinessEvent(int amountInCents, string itemType, string itemId, string receipt, string signature)
	{
		GameAnalytics.NewBusinessEvent("USD", amountInCents, itemType, itemId, "Store");
	}
}
