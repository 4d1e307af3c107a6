using System;

/// <summary>Where the game server is, and the status codes its replies carry.</summary>
public static class ServerConstants
{
	/// <summary>The server's base address, from GAME_SERVER_URL (default http://127.0.0.1:8765/).</summary>
	public static string ServerURL
	{
		get
		{
			string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			return string.IsNullOrEmpty(url) ? "http://127.0.0.1:8765/" : url;
		}
	}

	/// <summary>
	/// The outcome of a server call: the server's own answers, then the failures of the call itself
	/// (no answer, an error status, a reply that cannot be read).
	/// </summary>
	public enum ResponceStatusCodes
	{
		Success,
		NotEnoughEnergy,
		NotEnoughGold,
		VerificationFailed,
		ServerError,
		NetworkError,
		InvalidResponse
	}
}
