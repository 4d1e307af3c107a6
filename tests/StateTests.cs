/*
 * Checks three pieces of shared static state: the XP level and experience progress kept by
 * PreferenceManager, word wrapping by Constants.ResolveTextSize, and the per-mission reset done by
 * Constants.reset.
 */
using UnityEngine;
using Xunit;

/// <summary>The state the jobs rest on: the XP level, wrapped texts, the mission reset.</summary>
public class StateTests : GameTest
{
	[Fact]
	public void XpLevelStartsAtOneAndReportsExperienceProgress()
	{
		Assert.Equal(1, PreferenceManager.getXP_LEVEL());
		PreferenceManager.setXP_LEVEL(4);
		PreferenceManager.SetExperienceLevel(7);
		int current = 0, required = 0;
		// The ref overload returns the level and fills in the experience so far and the amount
		// that level requires, which is 20 at level 4.
		Assert.Equal(4, PreferenceManager.getXP_LEVEL(ref current, ref required));
		Assert.Equal(7, current);
		Assert.Equal(20, required);
		PreferenceManager.SetExperienceLevel(25);
		// Setting 25 reads back as 20, so experience is held at the amount required for the
		// current level.
		Assert.Equal(20, PreferenceManager.getExperienceLevel());
	}

	[Fact]
	public void ResolveTextSizeWrapsAtWordsWithinTheLineLength()
	{
		// Lines break only at spaces and stay within 10 characters: "Kill the" is 8, and adding "
		// enemy" would make 14.
		Assert.Equal("Kill the\nenemy\ncommander", Constants.ResolveTextSize("Kill the enemy commander", 10));
		Assert.Equal("short", Constants.ResolveTextSize("short", 10));
		// A word longer than the limit is kept whole on its own line.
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
		// A single sum checks that every counter is back to zero.
		Assert.Equal(0, Constants.Bullet_Fired + Constants.HeadShots + Constants.getLevelKP() + Constants.killBonus);
		Assert.Equal(5, Constants.Selected_Level);
	}
}
