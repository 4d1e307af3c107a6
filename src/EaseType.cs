/// <summary>
/// The easing curves Easing can apply to a transition. Unity saves enum fields by index, so add new
/// entries at the end.
/// </summary>
public enum EaseType
{
	linear,
	easeInQuad, easeOutQuad, easeInOutQuad,
	easeInCubic, easeOutCubic, easeInOutCubic,
	easeInSine, easeOutSine, easeInOutSine,
	easeInExpo, easeOutExpo, easeInOutExpo,
	easeInBack, easeOutBack, easeOutBounce
}
