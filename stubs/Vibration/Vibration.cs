// Stand-in for the Vibration plugin: logs each vibration.
using UnityEngine;

public static class Vibration
{
	public static void Vibrate(long milliseconds) => Debug.Log($"[vibration] {milliseconds} ms");
}
