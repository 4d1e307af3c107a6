using UnityEngine;
using Xunit;

/// <summary>Job 40: the visual effect components change what they animate as frames run.</summary>
public class EffectsTests : GameTest
{
	[Fact]
	public void BlinkingLightTogglesAndFloaterBobsWhileFixedRotationHolds()
	{
		GameObject lamp = null, buoy = null, parent = null;
		Engine.Build(() =>
		{
			lamp = new GameObject("Lamp");
			lamp.AddComponent<Light>();
			lamp.AddComponent<BlinkingLight>().blinkTime = 0.5f;

			parent = new GameObject("Boat");
			buoy = new GameObject("Buoy");
			buoy.transform.SetParent(parent.transform);
			buoy.transform.position = new Vector3(0, 2, 0);
			Floater floater = buoy.AddComponent<Floater>();
			floater.amplitude = 1; floater.frequency = 1;
			buoy.AddComponent<FixedRotation>();
		});
		Light light = lamp.GetComponent<Light>();

		Engine.Run(0.4f);
		Assert.True(light.enabled);
		Engine.Run(0.2f);
		Assert.False(light.enabled);
		Engine.Run(0.5f);
		Assert.True(light.enabled);

		// Over a full cycle the buoy bobs amplitude above and below its start height, and its world
		// rotation stays put while the boat under it turns.
		parent.transform.Rotate(0, 90, 0);
		float low = float.MaxValue, high = float.MinValue;
		for (int i = 0; i < 70; i++)
		{
			Engine.Step(Engine.FrameTime);
			low = Mathf.Min(low, buoy.transform.position.y);
			high = Mathf.Max(high, buoy.transform.position.y);
		}
		Assert.InRange(high, 2.9f, 3.001f);
		Assert.InRange(low, 0.999f, 1.1f);
		Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, buoy.transform.rotation), 2);
		NoExceptions();
	}

	[Fact]
	public void RotationAnimTurnsOnceEveryTwoSecondsAndStartsOver()
	{
		GameObject coin = null;
		Engine.Build(() =>
		{
			coin = new GameObject("Coin");
			coin.AddComponent<RotationAnimScript>();
		});

		// A quarter of the way through each 2 s loop it faces 90 degrees round; each loop starts over.
		Engine.Run(0.5f);
		Assert.Equal(90f, coin.transform.eulerAngles.y, 0);
		Engine.Run(0.5f);
		Assert.Equal(180f, coin.transform.eulerAngles.y, 0);
		Engine.Run(1.5f);
		Assert.Equal(90f, coin.transform.eulerAngles.y, 0);
		Assert.Equal(0f, coin.transform.eulerAngles.x, 2);
		NoExceptions();
	}

	static T Prefab<T>() where T : Component => Engine.MakePrefab(new GameObject(typeof(T).Name, typeof(T))).GetComponent<T>();

	[Fact]
	public void PooledEffectsPlayThenGoBackToTheirPoolForTheNextSpawn()
	{
		Explosion boom = Prefab<Explosion>();
		boom.animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
		boom.duration = 1;
		FireEffectParticleScript flame = Prefab<FireEffectParticleScript>();
		flame.recycleTime = 1;
		flame.movementSpeed = 4;
		flame.currentMaterial = new Material((Shader)null);
		flame.fireTextures = new Texture[] { new Texture2D(), new Texture2D() };
		BloodSplatScript splat = Prefab<BloodSplatScript>();
		splat.recycleTime = 1;
		DestroyBullet spark = Prefab<DestroyBullet>();

		Explosion e = boom.Spawn(Vector3.zero);
		FireEffectParticleScript f = flame.Spawn(Vector3.zero);
		f.fire(new Vector3(0, 90, 0), 1);
		BloodSplatScript s = splat.Spawn(Vector3.zero);
		s.playSplat();
		DestroyBullet d = spark.Spawn(Vector3.zero);
		d.playAnim();

		// Half way the explosion and the flame have shrunk by half, the flame has gone 2 m along its
		// heading with its texture, the spark spins.
		Engine.Run(0.5f);
		Assert.Equal(0.5f, e.transform.localScale.x, 1);
		Assert.Equal(0.5f, f.transform.localScale.x, 1);
		Assert.Equal(2f, f.transform.position.x, 0);
		Assert.Same(flame.fireTextures[1], flame.currentMaterial.mainTexture);
		Assert.NotEqual(0f, d.transform.eulerAngles.z);

		Engine.Run(0.6f);
		Assert.All(new Component[] { e, f, s, d }, c => Assert.False(c.gameObject.activeSelf));
		Assert.Equal(new Component[] { e, f, s, d }, new Component[] { boom.Spawn(Vector3.one), flame.Spawn(Vector3.one), splat.Spawn(Vector3.one), spark.Spawn(Vector3.one) });
		Assert.Equal(Vector3.one, e.transform.localScale);
		NoExceptions();
	}
}
