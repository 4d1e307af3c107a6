using UnityEngine;

/// <summary>
/// Plays an infantry model's animations: each ANIMATIONSTATES.Infantry value is the Animator's
/// "State" number. The model idles when it comes in, unless is_play_default_anim was cleared.
/// </summary>
public class ModelAnimatorScript : MonoBehaviour
{
	public bool is_play_default_anim = true;

	public Animator getAnimator
	{
		get { return GetComponentInChildren<Animator>(); }
	}

	void OnEnable()
	{
		if (is_play_default_anim)
			playAnim(ANIMATIONSTATES.Infantry.IDLE);
	}

	public void playAnim(ANIMATIONSTATES.Infantry anim)
	{
		Animator animator = getAnimator;
		if (animator)
			animator.SetInteger("State", (int)anim);
	}
}
