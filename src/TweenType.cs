/// <summary>
/// How a UI transition repeats: one pass, passes that restart from the start value, or passes that
/// turn back at each end.
/// </summary>
public enum TweenType { Once, Loop, PingPong }
