using UnityEngine;
using Xunit;

/// <summary>The saved state the jobs rest on: wallet, owned guns, XP level, tutorial flags, mission reset.</summary>
public class StateTests : GameTest
{
	[Fact]
	public void WalletAndOwnedGunsSurviveARestart()
	{
		Constants.setPlayerCoins(100);
		Constants.incrementPlayerCoins(30);
		Constants.decrementPlayerCoins(10);
		Constants.incrementPlayerCash(500);
		Constants.setIsGunUnLocked(4, true);
		Constants.setIsRifleUnLocked(2, true);
		Engine.Step(Engine.FrameTime);

		Engine.Reset();

		Assert.Equal(120, Constants.getPlayerCoins());
		Assert.Equal(120, ServerPreference.GetGold());
		Assert.Equal(500, Constants.getPlayerCash());
		Assert.True(Constants.getIsGunUnLocked(4));
		Assert.False(Constants.getIsGunUnLocked(5));
		Assert.True(Constants.getIsRifleUnLocked(2));
		Assert.True(Constants.getIsGunUnLocked(0));
	}

	[Fact]
	public void XpLevelStartsAtOneAndReportsExperienceProgress()
	{
		Assert.Equal(1, PreferenceManager.getXP_LEVEL());
		PreferenceManager.setXP_LEVEL(4);
		PreferenceManager.SetExperienceLevel(7);
		int current = 0, required = 0;
		Assert.Equal(4, PreferenceManager.getXP_LEVEL(ref current, ref required));
		Assert.Equal(7, current);
		Assert.Equal(20, required);
		PreferenceManager.SetExperienceLevel(25);
		Assert.Equal(20, PreferenceManager.getExperienceLevel());
	}

	[Fact]
	public void TutorialFlagsWrittenUnderOneSpellingAreReadUnderTheOther()
	{
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughZoomTutoriallevel32ndTime(true);
		Assert.True(Sniper3DTutorialPreferenceManager.GetHasThroughZoomTutoriallevel32ndTime());
		Assert.False(Sniper3DTutorialPreferenceManager.GetHasThroughZoomTutoriallevel33rdTime());
		Sniper3DTutorialPreferenceManager.SetHasBeenThroughZoomTutoriallevel33rdTime(true);
		Assert.True(Sniper3DTutorialPreferenceManager.GetHasThroughZoomTutoriallevel33rdTime());
		Assert.False(PreferenceManager.getGameTutorialShowin());
		PreferenceManager.setGameTutorialShown();
		Assert.True(PreferenceManager.getGameTutorialShowin());
	}

	[Fact]
	public void ResolveTextSizeWrapsAtWordsWithinTheLineLength()
	{
		Assert.Equal("Kill the\nenemy\ncommander", Constants.ResolveTextSize("Kill the enemy commander", 10));
		Assert.Equal("short", Constants.ResolveTextSize("short", 10));
		Assert.Equal("averyveryverylongword\nend", Constants.ResolveTextSize("averyveryverylongword end", 10));
	}

	[Fact]
	public void ResetClearsTheMissionButKeepsTheSelection()
	{
		Constants.Selected_Level = 5;
		Constants.BeginPressed = Constants.isGameOver = Constants.isZoomed = true;
		Constants.Bullet_Fired = 3; Constants.HeadShots = 2; Constants.kill_count_soldier = 4; Constants.killBonus = 12;
		Constants.reset();
		Assert.False(Constants.BeginPressed || Constants.isGameOver || Constants.isZoomed);
		Assert.Equal(0, Constants.Bullet_Fired + Constants.HeadShots + Constants.getLevelKP() + Constants.killBonus);
		Assert.Equal(5, Constants.Selected_Level);
	}
}
