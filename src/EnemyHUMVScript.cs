/*
 * Spawns through the base enemy logic, with or without a transform, plays its own sound after each
 * base gun shot, and adds a random kill bonus on death.
 */
using UnityEngine;

public class EnemyHUMVScript : EnemyScript
{
	public ParticleEmitter particles;
	private const float animZ = 1f;
	private const float speed = 200f;
	public AudioSource fireSound;

	public void onHUMVSpawnSAD(EnemyDO pData)
	{
		base.onSpawn(pData, null);
	}

	public void onHUMVSpawnPAB(EnemyDO pData, Transform et)
	{
		base.onSpawn(pData, et);
	}

	public override void OnGunFired()
	{
		base.OnGunFired();
		Methods.playSound(this.fireSound);
	}

	/// <summary>
	/// The base method is not called, so this override does nothing when firing starts.
	/// </summary>
	public override void OnStartingFire()
	{
	}

	public override void playDeathAnimation()
	{
		base.playDeathAnimation();
		Constants.killBonus += Methods.getRandomNumber(10, 16);
		Constants.kill_count_copCar++;
	}
}
