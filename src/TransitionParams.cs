/// <summary>
/// One set of timings for a UI transition: how long a pass lasts, how long it waits before it
/// starts, and its easing curve. A transition keeps a list of them and can be started with any one.
/// </summary>
[System.Serializable]
public class TransitionParams
{
	public float duration = 1;
	public float delay;
	public EaseType easing = EaseType.linear;
}
