// Stand-in for the MoPub ads SDK's namespace, which the scripts import but do not use.
namespace MoPub
{
	/// <summary>The SDK's entry point; nothing calls it.</summary>
	public static class MoPubManager { }
}
