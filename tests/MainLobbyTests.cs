/*
 * Drives the NGUI main lobby through clicks and PlayerPrefs, checking how its panels open, the
 * daily sign-in, the lucky spin, the three-launch tutorial, the more-games button and the gift
 * packs. Each test enters through MainMenu, and any saved history it needs is written to
 * PlayerPrefs before that call. For a change made mid-test, the test writes the keys and then has
 * the manager's Instance recompute through Refresh, GoSpinGo or checkUI.
 */
using System;
using UnityEngine;
using Xunit;

// The NGUI main lobby as the main menu scene builds it, and the rules its panels rest on.
public class MainLobbyTests : EngineTest
{
	/// <summary>
	/// The 0.3 seconds run after the launch lets the scene's managers set up before the first click
	/// or assertion.
	/// </summary>
	static void MainMenu()
	{
		Launch("Scene_MainMenu");
		Host.Run(0.3f);
	}
	/// <summary>
	/// Uses plain ToString, the same form the sign-in test writes for today, so both stored times
	/// share one text format.
	/// </summary>
	static string Yesterday() { return DateTime.Today.AddDays(-1).ToString(); }

	[Fact]
	public void LobbyButtonsOpenTheirPanelsAndHonourTheTouchLock()
	{
		MainMenu();
		Click("Info");
		Assert.True(Active("InfoPage1"));
		Assert.False(Active("UI Root/Window"));
		Assert.Equal("Ver. " + MyGameSetting.ver, GameObject.Find("Version").GetComponent<UILabel>().text);
		Click("SwitchInfo");
		Assert.True(Active("InfoPage2") && !Active("InfoPage1"));
		Click("Back");
		Assert.True(Active("UI Root/Window") && !Active("InfoPanel"));
		Click("Sing");
		Assert.True(Active("SignWindow"));
		// Opening a window through the controller while the sign window is up is expected to leave
		// OptionPanel hidden; this is the touch lock the test name refers to.
		MainLobbyUIController.Instance.Open(MainLobbyUIController.Instance.WindowChilds[2]);
		Assert.False(Active("OptionPanel"));
		Click("CloseSign");
		Click("Start");
		Assert.Equal("Scene_Lobby", Application.loadedLevelName);
	}

	[Fact]
	public void SignInGivesOneDayPerCalendarDayInOrder()
	{
		MainMenu();
		Click("Sing");
		// The first claim on fresh prefs gives 2 chips and marks the day-one icon done.
		Click("GetSignReward");
		Assert.Equal(2, PlayerPrefs.GetInt("SuperHeroChip"));
		Assert.Equal("Registration_1Day_Done", SignManager.Instance.SignTextureIcon[0].spriteName);
		// A second claim on the same day changes nothing: chips stay at 2 and the day-two flag
		// RewardSing1 stays 0.
		Click("GetSignReward");
		Assert.Equal(2, PlayerPrefs.GetInt("SuperHeroChip"));
		Assert.Equal(0, PlayerPrefs.GetInt("RewardSing1"));
	}

	[Fact]
	public void SignIn_TheNextDayIsTheFirstUnclaimed_AndTheCycleResetsAfterDaySeven()
	{
		PlayerPrefs.SetString("GetLastSignTime", Yesterday());
		// Flags 0 to 2 set with the last sign-in yesterday means three days are done, so a claim
		// is open and the next index is 3, the first unclaimed day.
		for (int i = 0; i < 3; i++) PlayerPrefs.SetInt("RewardSing" + i, 1);
		MainMenu();
		Assert.True(SignManager.Instance.isCanGet);
		Assert.Equal(3, SignManager.Instance.RewardIndex);

		// All seven days claimed and signed today: no claim is open, and the flags are kept.
		for (int i = 0; i < 7; i++) PlayerPrefs.SetInt("RewardSing" + i, 1);
		PlayerPrefs.SetString("GetLastSignTime", DateTime.Today.ToString());
		SignManager.Instance.SendMessage("Refresh");
		Assert.False(SignManager.Instance.isCanGet);
		Assert.Equal(1, PlayerPrefs.GetInt("RewardSing6"));

		// The same seven flags with the last sign-in yesterday start a new cycle: every flag is
		// cleared, the index returns to 0 and a claim is open.
		PlayerPrefs.SetString("GetLastSignTime", Yesterday());
		SignManager.Instance.SendMessage("Refresh");
		Assert.Equal(0, PlayerPrefs.GetInt("RewardSing6"));
		Assert.Equal(0, SignManager.Instance.RewardIndex);
		Assert.True(SignManager.Instance.isCanGet);
	}

	[Fact]
	public void LuckySpinFreeThenCoinThenShortOfCoins()
	{
		MainMenu();
		Click("Spin");
		// Fresh prefs give two free spins as soon as the spin window opens, and the free spin
		// takes one at once.
		Assert.Equal(2, PlayerPrefs.GetInt("PlaySpinCount"));
		Click("FreeSpin");
		Assert.Equal(1, PlayerPrefs.GetInt("PlaySpinCount"));
		// 4.2 seconds lets the wheel stop and show its reward window.
		Host.Run(4.2f);
		Assert.True(Active("SpinReward"));
		Click("GetSpinReward");
		Assert.False(Active("SpinReward"));
		UnityEngine.Random.seed = 146; // the lowest roll comes first
		Click("FreeSpin");
		Host.Run(4.2f);
		Assert.True(Active("SpinReward"));
		Click("GetSpinReward");
		// Once the free spins are used, the coin button replaces the free one.
		Assert.True(Active("CoinSpin") && !Active("FreeSpin"));

		int coins = PlayerPrefs.GetInt("FantasyCoins");
		// A coin spin costs exactly 20: 20 coins drop to 0, while 19 opens Pay120Window and leaves
		// all 19 coins untouched.
		PlayerPrefs.SetInt("FantasyCoins", 20);
		Click("CoinSpin");
		Assert.Equal(0, PlayerPrefs.GetInt("FantasyCoins"));
		Host.Run(4.2f);
		Click("GetSpinReward");
		PlayerPrefs.SetInt("FantasyCoins", 19);
		Click("CoinSpin");
		Assert.True(Active("Pay120Window"));
		Assert.Equal(19, PlayerPrefs.GetInt("FantasyCoins"));
	}

	[Fact]
	public void LuckySpin_SpendWeighsTheTable_AndANewDayTopsFreeSpinsUpToTwo()
	{
		PlayerPrefs.SetInt("SpentRMB", 500);
		PlayerPrefs.SetString("GetLstPlayTime", Yesterday());
		MainMenu();
		Assert.Equal(2, PlayerPrefs.GetInt("PlaySpinCount"));
		// GoSpinGo reads SpentRMB on each call, so changing the key swaps the weight table without
		// a relaunch; each table adds up to 100 (5+30+10+30+5+10+10 and 10+30+10+20+10+10+10).
		LuckySpinManager.Instance.SendMessage("GoSpinGo");
		Assert.Equal(new[] { 5, 30, 10, 30, 5, 10, 10 }, LuckySpinManager.Instance.OpenChance);
		PlayerPrefs.SetInt("SpentRMB", 5000);
		LuckySpinManager.Instance.SendMessage("GoSpinGo");
		Assert.Equal(new[] { 10, 30, 10, 20, 10, 10, 10 }, LuckySpinManager.Instance.OpenChance);

		// Refresh copies the stored count as it is: 3 is not cut back to two, and 0 is not topped
		// up within this run.
		PlayerPrefs.SetInt("PlaySpinCount", 3);
		LuckySpinManager.Instance.Refresh();
		Assert.Equal(3, LuckySpinManager.Instance.PlayerSpinCount);
		PlayerPrefs.SetInt("PlaySpinCount", 0);
		LuckySpinManager.Instance.Refresh();
		Assert.Equal(0, LuckySpinManager.Instance.PlayerSpinCount);
	}

	[Fact]
	public void FirstLaunchTutorialOverThreeLaunches()
	{
		// wll_xs counts launches, and Host.Reset with keepPrefs keeps it: launch 1 shows
		// FirstPanel, launch 2 shows BeginnerWindow, and launch 3 shows neither.
		MainMenu();
		Assert.True(Active("FirstPanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("wll_xs"));
		Host.Reset(keepPrefs: true);
		MainMenu();
		Assert.False(Active("FirstPanel"));
		Assert.True(Active("BeginnerWindow"));
		Assert.Equal(2, PlayerPrefs.GetInt("wll_xs"));
		Host.Reset(keepPrefs: true);
		MainMenu();
		Assert.False(Active("FirstPanel") || Active("BeginnerWindow"));
	}

	[Fact]
	public void CarrierAndSimTypePickTheMoreGamesButton()
	{
		// SimType 2 shows the more-games button, and its click is expected to log an open URL;
		// after a plain reset the same scene hides the button.
		AndroidDevice.SimType = 2;
		MainMenu();
		Assert.True(Active("moregame"));
		Click("moregame");
		Assert.Contains(Host.Log, l => l.Contains("open URL"));
		Host.Reset();
		MainMenu();
		Assert.False(Active("moregame"));
	}

	[Fact]
	public void GiftPackWindowsCloseWhenEveryPackIsBought()
	{
		// Packs bought in an earlier session are greyed from the start.
		foreach (string pack in new[] { "Item", "Summon", "Kevin" }) PlayerPrefs.SetInt("isBuy" + pack + "Pack", 1);
		MainMenu();
		GiftPackMag gifts = GiftPackMag.Instance;
		// With three of the five packs bought, the big pack window still shows, but the first buy
		// button is disabled.
		Assert.True(gifts.WindowBigPack.activeSelf);
		Assert.False(gifts.PackBuyBtns[0].GetComponent<UIButton>().enabled);
		// Setting the last two flags changes nothing until checkUI runs; then both pack windows
		// and window child 4 close.
		PlayerPrefs.SetInt("isBuyBobPack", 1);
		PlayerPrefs.SetInt("isBuyBeginnerPack", 1);
		gifts.checkUI();
		Assert.False(gifts.WindowBigPack.activeSelf || gifts.WindowBeginner.activeSelf);
		Assert.False(MainLobbyUIController.Instance.WindowChilds[4].activeSelf);
	}
}
