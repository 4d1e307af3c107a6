/*
 * Rocket-soldier variant of EnemyScript. Its spawn wrappers forward to onSpawn with or without a
 * transform. Starting fire plays the fire animation and starts a coroutine that keeps turning the
 * body toward the target. Each shot squashes the gun and tweens it back, and death adds a random
 * kill bonus and counts a rocket kill.
 */
using UnityEngine;
using System.Collections;

public class EnemyCommandoScript : EnemyScript {
	public GameObject gunObject;
	Vector3 baseGunScale;
	const float speed = 200f;

    public void onRocketSpawnSAD(EnemyDO pData)
    {
        onSpawn(pData, null);
    }

    public void onRocketSpawnPAB(EnemyDO pData, Transform et)
    {
        onSpawn(pData, et);
    }

    public override void OnStartingFire() 
	{
		// baseGunScale is captured here, so OnGunFired depends on OnStartingFire having run first.
		baseGunScale = gunObject.transform.localScale;
		if (animScript != null) {
			Debug.Log ("lets fire");
			animScript.playAnim(ANIMATIONSTATES.Infantry.FIRE);		
		}
        StartCoroutine("moveHead");

    }

    public override void OnGunFired() 
	{
		base.OnGunFired ();
		// Squashes the gun to 70% width and 130% height, then tweens it back to its base scale
		// over 0.3 s.
		gunObject.transform.localScale = new Vector3(baseGunScale.x * 0.7f, baseGunScale.y * 1.3f, baseGunScale.z);
		LeanTween.scale(gunObject, baseGunScale, 0.3f);
	}

	public override void playDeathAnimation() 
	{
        Constants.killBonus += Methods.getRandomNumber(8,12);
        Constants.kill_count_rocket++;
        if (animScript != null) {
			animScript.playAnim(ANIMATIONSTATES.Infantry.DEATH);			
		}
		base.playDeathAnimation ();	
	}

    IEnumerator moveHead()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();

            Quaternion q = Quaternion.LookRotation(getTarget().transform.position - transform.position);
            // Turns at most speed (200) degrees per second toward the target.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, q, speed * Time.deltaTime);

            yield return Methods._sync(this);
        }
    }
}
