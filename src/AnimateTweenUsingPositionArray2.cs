/// <summary>
/// The position-array tween of the buttons that ScaleUpDown2 pulses: it slides in and out as
/// AnimateTweenUsingPositionArray does.
/// </summary>
public class AnimateTweenUsingPositionArray2 : AnimateTweenUsingPositionArray
{
}
