/*
 * Drives the main menu drawn from the GM2 resource files by tapping pixel positions, and uses
 * Click for the NGUI windows in the same scene. Tap and Drag take top-left coordinates from the
 * touch files, turn y into the host's bottom-up form as 480 − y, and then run 0.1 seconds so the
 * touch is handled before any assertion. Sprite reports visibility from ImageLoad's loaded sprite
 * lists. Billing outcomes come from AndroidDevice.PayForTest, and the carrier chosen in Menu
 * decides whether the beginner gift panel opens at once. Static state such as
 * ButtonTouch.lockTouch, ManagerLobby.firstState and SoundManager volumes carries across the
 * launches within one test.
 */
using System;
using UnityEngine;
using Xunit;
using com.UnityAlertViewPlugin;

// The main menu scene as the player builds it, driven by taps on the resource files' touch rects.
public class MenuTests : EngineTest
{
	// The launch (settings and saves read back), then the main menu scene's first frame. Carrier 0 opens the
	// beginner gift panel at once, carrier 1 shows the gift button instead.
	static void Menu(int provider = 1)
	{
		AndroidDevice.Provider = provider;
		Launch("Scene_MainMenu");
		Host.Frame();
	}

	// A tap or drag in GM2 pixels (top-left origin, as the touch files give them).
	static void Tap(float x, float y) { Host.Tap(x, 480 - y); Host.Run(0.1f); }
	/// <summary>
	/// Both ends share one flipped y, so every drag is horizontal along a single GM2 row.
	/// </summary>
	static void Drag(float x1, float x2, float y) { Host.Drag(x1, 480 - y, x2, 480 - y, 1); Host.Run(0.1f); }
	static GM2GUITouchAI Sprite(string list, int i) { return ImageLoad.self.Get_Mgrinfo(list).list_sprite[i]; }

	[Fact]
	public void BeginButtonsLeadToTheLobbyItsShopAndQuit()
	{
		Menu();
		// Sprites 1, 4 and 35 of menu00 are expected to be visible on the begin screen.
		Assert.True(Sprite("menu00", 1).visible && Sprite("menu00", 4).visible && Sprite("menu00", 35).visible);
		Tap(400, 250);
		Assert.True(Logged("Scene_Lobby"));
		// firstState is static, so it is set to role first; after the Shop click, iap can only
		// have come from that click.
		ManagerLobby.firstState = EM_LobbyState.role;
		Menu();
		Click("Shop");
		Assert.Equal(EM_LobbyState.iap, ManagerLobby.firstState);
		Menu();
		// The tap at (740, 430) is expected to request a quit from the host.
		Tap(740, 430);
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void TheGiftButtonOpensTheBeginnerPanel()
	{
		Menu();
		Assert.False(Sprite("GiftBeginner", 0).visible);
		// Opening the gift panel also sets the static lockTouch, which holds back touches on the
		// menu below.
		Tap(720, 150);
		Assert.True(Sprite("GiftBeginner", 0).visible);
		Assert.True(ButtonTouch.lockTouch);
	}

	[Fact]
	public void AKnobSetsItsVolumeSavedOnLeavingAndTheNguiSettingsShareIt()
	{
		Menu();
		// The tap at (400, 330) opens options, and the 120-pixel drag left on row 220 leaves music
		// at 116 of the track's 236 pixels.
		Tap(400, 330);
		Drag(548, 428, 220);
		Assert.Equal(116f / 236f, SoundManager.vol_music, 4);
		// The volume is only saved on leaving options through the back tap at (70, 50).
		Assert.False(PlayerPrefs.HasKey("MUSICVOL"));
		Tap(70, 50);
		Assert.True(Sprite("menu00", 1).visible);
		Assert.Equal(116f / 236f, PlayerPrefs.GetFloat("MUSICVOL"), 4);
		// Passing through the NGUI settings without a change keeps the saved music value.
		Click("Setting");
		Click("Back");
		Assert.Equal(116f / 236f, PlayerPrefs.GetFloat("MUSICVOL"), 4);
		Host.Reset(keepPrefs: true);
		Menu();
		// After a relaunch the NGUI music slider starts from the saved value.
		Assert.Equal(116f / 236f, MainLobbyUIController.Instance.MusicVol.GetComponent<UISlider>().value, 4);
		Tap(400, 330);
		Tap(70, 50);
		Click("Setting");
		// Setting the NGUI sound slider is expected to move the GM2 sound knob as well: 0.3 × 236
		// = 70.8, cut to 70, so its touch rect x becomes 282 + 70 = 352. Music is left unchanged.
		GameObject.Find("SoundVol").GetComponent<UISlider>().value = 0.3f;
		Click("Back");
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("SOUNDVOL"), 4);
		Assert.Equal(116f / 236f, SoundManager.vol_music, 4);
		// The GM2 sound knob moved to 0.3 of its 236-pixel track.
		Assert.Equal(282 + (int)(0.3f * 236), (int)MenuOption.self.buttonTouch.touchRect[6].rect.x);
	}

	[Fact]
	public void KnobMovesPastTheTrackEndsAreDroppedWhole()
	{
		Menu();
		Tap(400, 330);
		// Music reads 1 after a drag that ends past the right end of its track.
		Drag(548, 598, 220);
		Assert.Equal(1f, SoundManager.vol_music);
		// This drag takes sound to 0. The next one, 312→280, would end left of the track and is
		// dropped whole, so the 312→430 drag that follows gives exactly 118/236, the 118 pixels
		// moved from zero.
		Drag(548, 312, 320);
		Assert.Equal(0f, SoundManager.vol_sound);
		Drag(312, 280, 320);
		Drag(312, 430, 320);
		Assert.Equal(118f / 236f, SoundManager.vol_sound, 4);
	}

	[Fact]
	public void CreditsShowTheVersionAndFlipUntilBack()
	{
		Menu();
		// The credits page shows the version text; a tap flips it to menu00 sprite 15, and the
		// back tap returns to the begin screen.
		Tap(400, 400);
		Assert.True(Sprite("credits", 0).visible);
		Assert.Equal("Ver. 1.0", ManagerText.self.GetTextObj(0).text);
		Tap(100, 200);
		Assert.False(Sprite("credits", 0).visible);
		Assert.True(Sprite("menu00", 15).visible);
		Tap(70, 50);
		Assert.False(Sprite("menu00", 15).visible);
		Assert.True(Sprite("menu00", 1).visible);
	}

	[Fact]
	public void HelpClosesOnAnyTap()
	{
		Menu();
		Tap(620, 430);
		Assert.True(Sprite("tutorials", 0).visible);
		// Any tap, here in the middle of the screen, closes help.
		Tap(400, 200);
		Assert.False(Sprite("tutorials", 0).visible);
		Assert.True(Sprite("menu00", 1).visible);
	}

	[Fact]
	public void AValidActivationCodeRewardsOnceAndHidesTheButton()
	{
		Menu();
		// The first tap opens the activation dialog and the second opens its edit view; the answer
		// reaches the menu only after the 0.1 seconds run.
		Tap(720, 60);
		Tap(400, 360);
		Assert.True(AlertViewWrapper.Answer(0, "1234513"));
		Host.Run(0.1f);
		Assert.Equal(5000, SAVEDATA.data.gold);
		Assert.Equal("1234513", PlayerPrefs.GetString("ACTIVECODE"));
		Assert.True(Logged("Success! The reward is yours."));
		// A used code hides the code button, and tapping where it was no longer opens the code
		// panel.
		Assert.False(Sprite("menu00", 4).visible);
		Tap(720, 60);
		Assert.False(Sprite("ActiveCode", 0).visible);
	}

	[Fact]
	public void ActiveRewardGrantsGoldAndItemsOnlyForOkAndAGoodCode()
	{
		Menu();
		// Button 1 with a valid code, then button 0 with a wrong one: neither grants anything, so
		// gold is still 0.
		MenuBegin.GetActiveReward(1, "2580146");
		MenuBegin.GetActiveReward(0, "2580147");
		Assert.True(Logged("Invalid activation code"));
		Assert.Equal(0, SAVEDATA.data.gold);
		MenuBegin.GetActiveReward(0, "2580146");
		// Gold is saved under PUBLIC_GAMEGOLD and items under ITEM_OWN in a code:count form.
		Assert.Equal(5000, PlayerPrefs.GetInt("PUBLIC_GAMEGOLD"));
		Assert.Equal("8010001:3", PlayerPrefs.GetString("ITEM_OWN"));
	}

	[Fact]
	public void AnUnpaidBeginnerGiftGivesTheButtonsBack()
	{
		// Carrier 0 opens the beginner panel at once. With no payment set, the buy tap logs an
		// unpaid result and turns touch rect 1 back on.
		Menu(0);
		Assert.True(Sprite("GiftBeginner", 0).visible);
		Tap(400, 360);
		Assert.True(Logged("[billing] 001 not paid"));
		Assert.True(PanelGiftBeginner.self.buttonTouch.touchRect[1].enabled);
		Assert.Equal(0, SAVEDATA.data.gold);
		// Closing the panel at (620, 110) clears lockTouch.
		Tap(620, 110);
		Assert.False(Sprite("GiftBeginner", 0).visible);
		Assert.False(ButtonTouch.lockTouch);
		// From the NGUI beginner window, the unpaid buy button comes back.
		Click("CloseFirst");
		Click("Gift");
		Click("Beginner");
		Assert.True(Active("Beginner"));
	}

	[Fact]
	public void APaidBeginnerGiftFromTheNguiWindowRewardsFlagsAndGoesToTheLobby()
	{
		// Payment must be set before the launch, because the purchase happens during this scene.
		AndroidDevice.PayForTest(true);
		Menu(0);
		Click("CloseFirst");
		Click("Beginner");
		// A paid beginner gift grants 5000 gold and sets both the gift flag and the pack flag; a
		// tap at (400, 320) afterwards is expected to lead to the lobby.
		Assert.Equal(5000, SAVEDATA.data.gold);
		Assert.Equal(1, PlayerPrefs.GetInt("GETBEGINNERGIFT"));
		Assert.Equal(1, PlayerPrefs.GetInt("isBuyBeginnerPack"));
		Tap(400, 320);
		Assert.True(Logged("Scene_Lobby"));
	}

	[Fact]
	public void APaidPackStartsTheDaysWaitAndIsGreyedAtOnce()
	{
		AndroidDevice.PayForTest(true);
		Menu();
		Click("Item");
		Assert.Equal(1, PlayerPrefs.GetInt("isBuyItemPack"));
		// The buy date is saved as yyyy/MM/dd, and CanBuyPack then reports no pack can be bought.
		Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd"), PlayerPrefs.GetString("BUYPACKTIME"));
		Assert.False(Global.CanBuyPack());
		Assert.False(GameObject.Find("Item").GetComponent<UIButton>().enabled);
		// After the tap at (400, 320), no MyPopPanel is left in the scene.
		Tap(400, 320);
		Assert.Null(GameObject.Find("MyPopPanel"));
		// A failed payment leaves the Summon flag at 0 and its button enabled.
		AndroidDevice.PayForTest(false);
		Click("Summon");
		Assert.Equal(0, PlayerPrefs.GetInt("isBuySummonPack"));
		Assert.True(GameObject.Find("Summon").GetComponent<UIButton>().enabled);
		// The greyed pack takes no click, so nothing is charged again.
		Host.Log.Clear();
		Click("Item");
		Assert.False(Logged("DirectPay"));
	}
}
