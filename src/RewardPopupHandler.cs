using UnityEngine;

/// <summary>The leaderboard's notice popup: shows one notice; closing it hands over to the next.</summary>
public class RewardPopupHandler : MonoBehaviour
{
	[SerializeField] TextMesh messageTxt;

	System.Action closed = delegate () { };

	public void SetUp(LeaderBoardNewsBo news, System.Action onClosed)
	{
		messageTxt.text = news.message;
		closed = onClosed;
		gameObject.SetActive(true);
	}

	public void OnClosePressed()
	{
		gameObject.SetActive(false);
		closed();
	}
}
