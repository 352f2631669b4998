using UnityEngine;
using Xunit;

// Job 1 and the engine rules the game leans on, through the game's own scripts.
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

	[Fact]
	public void AMessageReachesAPrivateHandlerAndADestroyedObjectEqualsNull()
	{
		GameObject go = new GameObject("AlertViewCallbackListener#7");
		AlertViewCallbackListener listener = go.AddComponent<AlertViewCallbackListener>();
		int clicked = -1;
		listener.onClickEventCallback = (id, button) => clicked = id * 10 + button;
		go.SendMessage("onClick", "2");
		Assert.Equal(72, clicked);
		Assert.False(go == null);
		Host.Frame();
		Assert.True(go == null);
		Assert.True(listener == null);
		Assert.Null(GameObject.Find("AlertViewCallbackListener#7"));
	}
}
