/// <summary>
/// Animation states of the infantry models. The values are the Animator "State" numbers, since
/// scripts cast them to set that parameter.
/// </summary>
public class ANIMATIONSTATES
{
	public enum Infantry { IDLE = 1, FIRE = 3, HITREACTION = 21, DEATH = 41, STAB = 50 }
}
