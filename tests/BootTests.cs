using UnityEngine;
using Xunit;

/// <summary>The splash fetches the weapon catalogue and opens the menu through the loading scenes.</summary>
public class BootTests : SceneTest
{
	[Fact]
	public void SplashGetsTheCatalogueAndOpensTheMenu()
	{
		Load("Splash", 5);
		Assert.Equal("Menu", Application.loadedLevelName);
		var guns = SingeltonBase<LoadGunData>.Instance.GunDataList;
		Assert.Equal(29, guns.Count);
		Assert.Equal(("AK 47", 1000, 1), (guns[4].name, guns[4].price, guns[4].currency));
		Assert.Equal(990, Constants.getPlayerCoins());
		Assert.Equal(100, HealthManager.HealthValue, 0);
		Assert.Contains("weapons", Server.Calls);
		// The splash again: its new HealthManager gives way to the first, which keeps the health.
		Load("Splash", 5);
		Assert.Equal(100, HealthManager.HealthValue, 0);
		NoExceptions();
	}

	[Fact]
	public void LoadingSceneOpensTheTarget()
	{
		Assert.True(Scenes.FetchWeapons());
		SwitchScreenScript.Target = "Menu";
		Load("LoadingScene", 2);
		Assert.Equal("Menu", Application.loadedLevelName);
		NoExceptions();
	}
}

/// <summary>The boot's failure branch: with no server answering, the game stays on the splash.</summary>
public class BootWithoutServerTests : SceneTest
{
	public BootWithoutServerTests() : base(serverUp: false) { }

	[Fact]
	public void SplashStaysWhenTheServerDoesNotAnswer()
	{
		Load("Splash", 5);
		Assert.Equal("Splash", Application.loadedLevelName);
		Assert.Empty(SingeltonBase<LoadGunData>.Instance.GunDataList);
		NoExceptions();
	}
}
