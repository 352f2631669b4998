/*
 * Starts the game and follows the logo: partly faded at 4.5 seconds, fully clear by 5.4 while
 * still in Scene_Logo, then the main menu loaded 0.1 seconds later with the logo gone.
 */
using UnityEngine;
using Xunit;

// The launch, through the game's own scripts.
public class LaunchTests : EngineTest
{
	[Fact]
	public void LogoFadesThenLoadsTheMainMenu()
	{
		Scenes.Start();
		UITexture logo = GameObject.Find("Logo").GetComponent<UITexture>();
		Host.Run(4.5f);
		Assert.InRange(logo.alpha, 0.2f, 0.8f);
		Host.Run(0.9f);
		Assert.Equal(0f, logo.alpha);
		Assert.Equal("Scene_Logo", Application.loadedLevelName);
		Host.Run(0.1f);
		Assert.Equal("Scene_MainMenu", Application.loadedLevelName);
		Assert.True(GameObject.Find("Logo") == null);
	}
}
