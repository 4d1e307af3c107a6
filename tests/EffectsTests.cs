using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The visual effect components, in the scenes that hold them, change what they animate as frames run.</summary>
public class EffectsTests : MenuTest
{
	[Fact]
	public void LevelBeaconBlinksBalloonBobsAndRadarTurnsOnceEveryTwoSeconds()
	{
		Assert.True(Scenes.FetchWeapons());
		Load("Level0", 0);
		Light beacon = Find("Beacon").GetComponent<Light>();
		Transform balloon = Find("Balloon").transform, radar = Find("Radar").transform;
		Transform sign = new GameObject("Sign", typeof(LookAtCameraBehaviour)).transform;
		sign.position = new Vector3(20, 0, 50);

		// The beacon switches each second; a quarter of the way through each 2 s loop the radar faces
		// 90 degrees round, and each loop starts over.
		Engine.Run(0.5f);
		Assert.Equal((true, 90f), (beacon.enabled, Mathf.Round(radar.eulerAngles.y)));
		Engine.Run(1);
		Assert.Equal((false, 270f), (beacon.enabled, Mathf.Round(radar.eulerAngles.y)));
		Engine.Run(1);
		Assert.Equal((true, 90f), (beacon.enabled, Mathf.Round(radar.eulerAngles.y)));
		Assert.Equal(0f, radar.eulerAngles.x, 2);
		// A sign that looks at the camera turns round to face it, upright.
		Vector3 toCamera = Camera.main.transform.position - sign.position;
		Assert.InRange(Quaternion.Angle(sign.rotation, Quaternion.LookRotation(new Vector3(toCamera.x, 0, toCamera.z))), 0, 1);

		// Over a full cycle the balloon bobs half a metre above and below its height of 15 m.
		float low = float.MaxValue, high = float.MinValue;
		for (int i = 0; i < 70; i++)
		{
			Engine.Step(Engine.FrameTime);
			low = Mathf.Min(low, balloon.position.y);
			high = Mathf.Max(high, balloon.position.y);
		}
		Assert.InRange(high, 15.45f, 15.501f);
		Assert.InRange(low, 14.499f, 14.55f);
		NoExceptions();
	}

	[Fact]
	public void MenuEffectsSlideGlowPulseTurnAndAnimateAndTheOldMenuTitleFadesIn()
	{
		Open(0);
		Image glow = Find("Menu/BottomBar/Play/Glow").GetComponent<Image>(), gem = Find("Menu/rewardedAdButton/Gem").GetComponent<Image>();
		Transform rays = Find("Menu/rewardedAdButton/Rays").transform, coin = Find("Menu/TopBar/CoinIcon").transform, cash = Find("Menu/TopBar/CashIcon").transform;
		Assert.False(In("Menu/BG"));

		// Over 2.5 s: the background slides in; the play button's glow rises to full; the rays turn
		// 10 degrees a second; the gem shows each of its frames; the coin pops between 1 and 1.2 and the
		// cash wobbles 15 degrees either way; the free-gem button pulses once its slide is over (1.5 s).
		var alpha = new List<float>();
		var frames = new HashSet<Sprite>();
		var pops = new List<float>();
		var wobbles = new List<float>();
		for (int i = 0; i < 75; i++)
		{
			Engine.Step(Engine.FrameTime);
			alpha.Add(glow.color.a);
			frames.Add(gem.sprite);
			pops.Add(coin.localScale.x);
			wobbles.Add(Mathf.Round(Mathf.DeltaAngle(0, cash.eulerAngles.z)));
		}
		Assert.True(In("Menu/BG"));
		Assert.InRange(alpha.Max(), 0.99f, 1);
		Assert.Equal(25f, rays.eulerAngles.z, 0);
		Assert.Equal(4, frames.Count(f => f != null));
		Assert.Equal((1f, 1.2f), (pops.Min(), pops.Max()));
		Assert.Equal((-15f, 15f), (wobbles.Min(), wobbles.Max()));
		Assert.InRange(Find("Menu/rewardedAdButton").transform.localScale.x, 1.25f, 1.3f);

		// The old tk2d menu: its title fades in over a second and stays; its store button glows on and off.
		Load("MainMenu", 0);
		tk2dSprite title = Find("MainMenu/Title").GetComponent<tk2dSprite>(), store = Find("MainMenu/StoreButton/Glow").GetComponent<tk2dSprite>();
		Engine.Run(0.5f);
		float lit = store.color.a;
		Assert.Equal(0.5f, title.color.a, 1);
		Engine.Run(1);
		Assert.InRange(title.color.a, 1, 1.04f);
		Assert.Equal(1 - lit, store.color.a, 1);
		NoExceptions();
	}

	[Fact]
	public void MenuTransitionsLoopBackwardAndPingPongOverTheLengthTheyAreStartedWith()
	{
		Open(0);
		TransitionScale pop = Find("Menu/TopBar/CoinIcon").GetComponent<TransitionScale>();
		TransitionRotate wobble = Find("Menu/TopBar/CashIcon").GetComponent<TransitionRotate>();
		int passes = 0;
		pop.completeAction.AddListener(() => passes++);
		wobble.completeAction.AddListener(() => passes++);

		// Looping backward, each pass of a second shrinks the coin from 1.2 to 1 and turns the cash from
		// 15 to -15 degrees, then starts over from the top: half way through the second pass, 1.1 and 0.
		pop.type = wobble.type = TweenType.Loop;
		pop.playReverse();
		wobble.playReverse();
		Engine.Run(1.5f);
		Assert.Equal(2, passes);
		Assert.InRange(pop.transform.localScale.x, 1.09f, 1.11f);
		Assert.InRange(Mathf.DeltaAngle(0, wobble.transform.eulerAngles.z), -1, 1);

		// Ping-ponging over a 2 s entry, the cash turns to 15 degrees in 2 s and back through 0 a second later.
		wobble.type = TweenType.PingPong;
		wobble.transitionParams = new[] { new TransitionParams { duration = 2 } };
		wobble.start(true, 0);
		Engine.Run(3);
		Assert.InRange(Mathf.DeltaAngle(0, wobble.transform.eulerAngles.z), -1, 1);
		NoExceptions();
	}

	[Fact]
	public void TheGemFlipBookHoldsWhileSwitchedOffAndANewCrossFillsAtOneSpeed()
	{
		Open(1);
		Image gem = Find("Menu/rewardedAdButton/Gem").GetComponent<Image>();
		SpriteAnimation flip = gem.GetComponent<SpriteAnimation>();
		FillAmount fill = null;
		Engine.Build(() =>
		{
			fill = new GameObject("Cross", typeof(FillAmount)).GetComponent<FillAmount>();
			fill.Cross1 = new GameObject("Cross1", typeof(Image)).GetComponent<Image>();
			fill.Cross2 = new GameObject("Cross2", typeof(Image)).GetComponent<Image>();
		});

		// The gem, switched off after its first pass, holds its frame, and flips on when switched on again;
		// the first cross fills 0.015 a frame, 0.45 in a second.
		flip.enabled = false;
		Sprite held = gem.sprite;
		Engine.Run(1);
		Assert.Same(held, gem.sprite);
		Assert.InRange(fill.Cross1.fillAmount, 0.4f, 0.5f);
		flip.enabled = true;
		Engine.Run(0.2f);
		Assert.NotSame(held, gem.sprite);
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
		NoExceptions();
	}
}
