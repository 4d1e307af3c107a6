/*
 * Gives an enemy tank its firing recoil, turret tracking and kill bookkeeping on top of the base
 * enemy behaviour. Both spawn entry points forward to onSpawn, one with no transform. Once firing
 * starts, a coroutine turns the turret toward the target every frame without end. Each death adds
 * a random kill bonus and increments the tank kill counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyTankScript : EnemyScript {
	
	public GameObject tankBarrel;
	public GameObject tankTop;
	public ParticleEmitter particles;
	
	private Vector3 barrelBaseScale;
	private Vector3 basePosition;
	private const float animZ = 1f;
	private const float speed = 200;
	public AudioSource fireSound;


	override public void OnGunFired()	{
		base.OnGunFired();
		Methods.playSound(fireSound);
		barrelBaseScale = tankBarrel.transform.localScale;
		basePosition = transform.position;

		// Recoil: the barrel is stretched to double x and half y with z set to animZ (1), and the
		// tank is pushed half a unit back along its forward axis. The tweens below restore both
		// over 0.3 and 1 seconds.
		tankBarrel.transform.localScale = new Vector3(barrelBaseScale.x * 2f, barrelBaseScale.y / 2f, animZ);
		transform.position = (basePosition - transform.forward * .5f);

		LeanTween.scale(tankBarrel, barrelBaseScale, animZ*.3f);
		LeanTween.move(transform.gameObject, basePosition, animZ);
	}

	public void onTankSpawnSAD(EnemyDO pData)
	{
		onSpawn(pData, null);
	}
	
	public void onTankSpawnPAB(EnemyDO pData, Transform et)
	{
		onSpawn(pData, et);
	}
	
	
	public override void OnStartingFire () {
		
		StartCoroutine("moveTankHead");
	}
	
	IEnumerator moveTankHead()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			var q = Quaternion.LookRotation( getTarget().transform.position - tankTop.transform.position);
			 // At speed 200, the turret turns at most 200 degrees per second, so it lags a target
			 // that moves quickly around it.
			 tankTop.transform.rotation = Quaternion.RotateTowards(tankTop.transform.rotation, q, speed * Time.deltaTime);
			yield return Methods._sync(this);
		}
		
	}

	
	
	public override void playDeathAnimation()
	{
        base.playDeathAnimation();
		Constants.killBonus += Methods.getRandomNumber(10,16);
		Constants.kill_count_tank ++;
	}
}
