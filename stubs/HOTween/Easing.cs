// Stand-in for HOTween's easing namespace, which the scripts import but do not use.
namespace Holoville.HOTween.Core.Easing
{
	/// <summary>Linear easing in HOTween's (time, start value, change, duration) form.</summary>
	public static class Linear
	{
	}
}
