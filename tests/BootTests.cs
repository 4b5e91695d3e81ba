/*
 * Boots from saved prefs and checks the title screen: loaded coins and power-up, tutorial shown,
 * preload camera gone, menu and title music on, seven cave sections, no errors.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void J1_BootsToTheTitleWithSavedDataLoaded()
	{
		Boot("Coins=42 CurPup=3");
		Assert.Equal(42, PlayerData.totalCoins);
		Assert.Equal(3, PlayerData.curPup);
		Assert.True(Director.inTut);
		Assert.True(Director.tutorial.activeInHierarchy);
		Assert.Null(Go("CameraPreload"));
		Assert.True(Menus.mainMenu.gameObject.activeInHierarchy && Menus.mainMenu.enabled);
		Assert.True(Audio.m_title.isPlaying);
		Assert.False(Child("CameraFade/FaderTrans").activeInHierarchy);
		Assert.Equal(7, Caves.caveSectionScripts.Length);
		Assert.Empty(Host.Errors);
	}
}
