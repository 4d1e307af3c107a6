/*
 * Helicopter variant of EnemyScript that circles the target while attacking. On death it spins
 * three full turns while sinking over three seconds.
 */
using UnityEngine;
using System.Collections;

public class EnemyCopterScript : EnemyScript {
	public ParticleEmitter particles;
	public override void playDeathAnimation() 
	{
        Constants.killBonus += Methods.getRandomNumber(17,20);
        Constants.kill_count_copter++;
        // Circling is stopped before the death tweens start; this override does not call
        // base.playDeathAnimation.
        StopCoroutine("rotateAroundPlayer");
		LeanTween.rotateY(gameObject, 1080, 3.0f);
		LeanTween.moveY(gameObject, -10, 3.0f);
		// The death sound plays two seconds in, from showParticles, and crashSound is invoked at
		// the same moment.
		StartCoroutine("showParticles");
		Invoke("crashSound", 2.0f);
	}

	private IEnumerator showParticles() 
	{
		yield return new WaitForSeconds(2);
		Methods.playSound(deathSound);			
	}

	#region ATTACK_LOGIC
	public override void OnStartingFire() 
	{
		StartCoroutine("rotateAroundPlayer");
	}

	IEnumerator rotateAroundPlayer() {
		while (true) {
			// Orbits about the world up axis through the target at myData.moveSpeed degrees per
			// second.
			transform.RotateAround(getTarget().transform.position, Vector3.up, myData.moveSpeed * Time.deltaTime);
			yield return new WaitForEndOfFrame ();
		}
	}

    public void onCopterSpawnSAD(EnemyDO pData)
    {
            onSpawn(pData, null);
    }

    public void onCopterSpawnPAB(EnemyDO pData, Transform et)
    {
            onSpawn(pData, et);
    }
    #endregion

}
