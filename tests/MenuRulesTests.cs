/*
 * Checks three rules under the menu on their own. The first is a position tween that runs in
 * unscaled time, whose completion callback can start the next tween. The second is the special
 * offer's choice of gun from a catalogue the test builds. The third is when a mission win raises
 * the level-up flag. Objects are made through Engine.Build and moved on by running engine time.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules under the menu jobs: panel tweens, the special offer and the level-up flag.</summary>
public class MenuRulesTests : GameTest
{
	/// <summary>A position tween as AnimateTweenPositionObject is, over a Vector3 local position.</summary>
	class Slide : AnimateTweenBase
	{
		public Vector3 from, to;
		public override void SetCurrentValue(object val) { transform.localPosition = (Vector3)val; }
		public override void InitValues() { }
		public override object GetStart() { return from; }
		public override void SetStart(object val) { from = (Vector3)val; }
		public override object GetEnd() { return to; }
		public override void SetEnd(object val) { to = (Vector3)val; }
	}

	[Fact]
	public void TweenReachesItsEndInUnscaledTimeAndCallsBackOnceThenTheCallbackCanChainTheNext()
	{
		Slide slide = null;
		Engine.Build(() => slide = new GameObject("Panel").AddComponent<Slide>());
		int started = 0, completed = 0;
		slide.to = new Vector3(0, 100, 0);
		slide.RegisterCallback(() => started++, () =>
		{
			completed++;
			slide.from = slide.to;
			slide.to = Vector3.zero;
			// The callbacks are cleared before the restart, so the chained tween cannot count a
			// second completion; the final check of 1 relies on this.
			slide.RegisterCallback(null, null);
			slide.ResetTime();
			slide.Animate();
		});
		slide.ResetTime();
		slide.Animate();
		// This is set after Animate. At a 0.1 scale, half the duration in scaled time would move
		// the panel only about 5 of its 100 units, so landing between 40 and 60 shows the tween
		// runs on unscaled time.
		Time.timeScale = 0.1f;

		Engine.Run(slide.duration / 2);
		Assert.InRange(slide.transform.localPosition.y, 40f, 60f);
		Assert.Equal(0, completed);
		Engine.Run(slide.duration / 2 + 0.1f);
		Assert.Equal(1, started);
		Assert.Equal(1, completed);
		Engine.Run(slide.duration + 0.1f);
		Assert.Equal(Vector3.zero, slide.transform.localPosition);
		Assert.Equal(1, completed);
		NoExceptions();
	}

	static void Guns(params int[] currencies)
	{
		// Each argument adds one gun priced 100 in that currency, so a gun's list index is the
		// GunId the offer reports.
		foreach (int currency in currencies)
			SingeltonBase<LoadGunData>.Instance.GunDataList.Add(new LoadGunData.GunData { name = "Gun" + currency, price = 100, currency = currency });
	}

	[Fact]
	public void OfferIsTheNextUnownedGoldGunAndNoneOnceAllAreOwned()
	{
		// These are ids 0 to 4 with currencies 1,2,1,2,2. With gun 1 owned and gun 3 in use, the
		// offer picks 4, then wraps past the end to 3 once 4 is owned, then finds nothing.
		Guns(1, 2, 1, 2, 2);
		Constants.setIsGunUnLocked(1, true);
		PreferenceManager.setSelectedGun(3);
		SmartDiscountManager offers = null;
		Engine.Build(() => offers = new GameObject("Offers").AddComponent<SmartDiscountManager>());
		Engine.Step(Engine.FrameTime);

		// Start prices the first gold gun not owned after the one in use, wrapping past the end.
		Assert.Equal(1, offers.GunFound);
		Assert.Equal(4, offers.RunningOfferObject.GunId);
		Assert.Equal(50, offers.RunningOfferObject.DiscountedPrice);
		Constants.setIsGunUnLocked(4, true);
		offers.CalculateDiscountForCurrentGun();
		Assert.Equal(3, offers.RunningOfferObject.GunId);
		Constants.setIsGunUnLocked(3, true);
		offers.CalculateDiscountForCurrentGun();
		Assert.Equal(0, offers.GunFound);
		NoExceptions();
	}

	[Fact]
	public void WinningTheNewestMissionRaisesTheLevelUpButReplayingAnOlderOneDoesNot()
	{
		LevelInfoManager progress = SingeltonBase<LevelInfoManager>.Instance;
		Constants.ShouldShowLevelUp = false;
		progress.IncrementSelectedLevel();
		Assert.True(Constants.ShouldShowLevelUp);

		Constants.ShouldShowLevelUp = false;
		PreferenceManager.setXP_LEVEL(progress.UnlockedSniperLevel);
		// Replaying mission 1 while the XP level already equals the unlocked mission leaves the
		// flag down and the unlock at 2.
		progress.SelectedSniperLevel = 1;
		progress.IncrementSelectedLevel();
		Assert.False(Constants.ShouldShowLevelUp);
		Assert.Equal(2, progress.UnlockedSniperLevel);
	}
}
