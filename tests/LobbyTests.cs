/*
 * Plays the lobby and stage scenes as a player would, by taps, NGUI clicks and SendMessage, and
 * checks the shop, awakening, map unlock, drop and chip rules through PlayerPrefs keys, on-screen
 * texts and the host log. Touch turns top-left pixels into the host's bottom-up y on a 480-high
 * screen and runs 0.1 seconds after each tap. Buying through billing fails until
 * AndroidDevice.PayForTest(true) is called, so the buying tests check the unpaid path first.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The lobby and stage scenes as the player builds them, and the drop and chip rules.
public class LobbyTests : EngineTest
{
	/// <summary>
	/// These statics outlive a test, so each test starts at the role tab, map level 0 and an
	/// unlocked lobby.
	/// </summary>
	public LobbyTests()
	{
		Scenes.RegisterLobbyAndStage();
		GameSaveLoad.Load();
		ButtonTouch.lockTouch = false;
		ManagerLobby.firstState = EM_LobbyState.role;
		LobbyMap.level = 0;
	}

	static void Lobby() { Host.LoadScene("Scene_Lobby"); Host.Run(0.3f); }
	// The player's `touch X Y` (pixels from the top-left); the lobby's tabs sit along the top.
	static void Touch(float x, float y) { Host.Tap(x, 480 - y); Host.Run(0.1f); }
	/// <summary>
	/// Tabs are 110 pixels apart from x 65 at y 35, so a state of value 2 is tapped at x 285.
	/// </summary>
	static void Tab(EM_LobbyState s) { Touch(65 + 110 * (int)s, 35); }
	static string Texts()
	{
		List<string> shown = new List<string>();
		foreach (GUITextObj t in ManagerText.self.list_text) if (t.enabled) shown.Add(t.text);
		return string.Join("|", shown);
	}
	// Lobby, map screen, ok on the first map at the level given: the stage starts.
	static void Stage(int level)
	{
		Lobby();
		Tab(EM_LobbyState.map);
		for (int i = 0; i < level; i++) Touch(600, 440);
		Touch(400, 440);
		Host.Run(0.1f);
	}
	static ItemDropTrigger Pickup() { return ((GameObject)Object.Instantiate(Resources.Load("Prefab/item/X"))).GetComponent<ItemDropTrigger>(); }
	static void Touches(ItemDropTrigger x) { x.SendMessage("OnTriggerEnter", GameObject.Find("Player").GetComponent<Collider>()); }

	[Fact]
	public void TabsSwitchScreensWithTheirCaptions_NotWhileTheLobbyIsLocked()
	{
		Lobby();
		Assert.Equal("Scout|Quick on his feet.", Texts());
		Tab(EM_LobbyState.weapon);
		Assert.StartsWith("Pistol - Light and reliable.|Rifle - Fast fire.", Texts());
		Tab(EM_LobbyState.item);
		Assert.StartsWith("Med Kit - Restores health.", Texts());
		Tab(EM_LobbyState.map);
		Assert.Equal("Forest|The first stage.|Lv.1", Texts());
		Tab(EM_LobbyState.up);
		Assert.StartsWith("Attack Up - More damage per shot.", Texts());
		Tab(EM_LobbyState.score);
		Assert.Equal("Gold 0|Kills 0", Texts());
		Tab(EM_LobbyState.iap);
		Assert.True(Active("ShopWindow"));
		// With the lobby UI switched off, the role tab tap is ignored and the shop stays open.
		GameObject.Find("UI Root").SendMessage("SetManagerLobbyUI", false);
		Tab(EM_LobbyState.role);
		Assert.True(Active("ShopWindow"));
		GameObject.Find("UI Root").SendMessage("SetManagerLobbyUI", true);
		Tab(EM_LobbyState.role);
		Assert.False(Active("ShopWindow"));
		Assert.StartsWith("Scout", Texts());
		ManagerLobby.onGoToIap(0);
		Host.Run(0.1f);
		Assert.True(Active("ShopWindow"));
	}

	[Fact]
	public void ShopItemTappedTwiceOpensThePrompt_BuyPaysThroughBilling_FirstPurchaseBonusOnce()
	{
		ManagerLobby.firstState = EM_LobbyState.iap;
		Lobby();
		Assert.Equal(5, GameObject.Find("Grid").transform.childCount);
		// A first click shows the item's description, here with the first-purchase bonus of 10
		// hero chips, without opening the prompt.
		Click("奇幻币60枚");
		Assert.False(Active("PopupWindow"));
		Assert.Contains("首次购买额外赠送英雄碎片X10", GameObject.Find("Dec").GetComponent<UILabel>().text);
		Click("奇幻币60枚");
		Click("ShopBuy");
		Assert.True(Logged("[billing]") && Logged("not paid"));
		Assert.Equal(0, PlayerPrefs.GetInt("FantasyCoins"));
		AndroidDevice.PayForTest(true);
		// Two paid buys of the 60-coin item give 120 coins, but the 10 bonus hero chips come only
		// once.
		for (int n = 0; n < 2; n++)
		{
			Click("奇幻币60枚");
			Click("奇幻币60枚");
			Assert.True(Active("PopupWindow"));
			Click("ShopBuy");
		}
		Assert.Equal(120, PlayerPrefs.GetInt("FantasyCoins"));
		Assert.Equal(10, PlayerPrefs.GetInt("HeroChip"));
		Assert.Equal("120", GameObject.Find("FantasyCoins").GetComponent<UILabel>().text);
	}

	[Fact]
	public void ShopGrid_TenItemsFillTwoRowsOfFive()
	{
		string shipped = Host.ResourcesPath, dir = Path.Combine(Path.GetTempPath(), "game-tests-shop");
		foreach (string f in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(dir, Path.GetRelativePath(shipped, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to, true);
		}
		// The copied list gets five more items, B5 to B9, making ten; B5, the sixth, lands one row
		// of 105 units below the first.
		File.AppendAllText(Path.Combine(dir, "ShopItemList.txt"), ",5|B5|5|b|coin01,6|B6|6|b|coin01,7|B7|7|b|coin01,8|B8|8|b|coin01,9|B9|9|b|coin01");
		try
		{
			Host.ResourcesPath = dir;
			ManagerLobby.firstState = EM_LobbyState.iap;
			Lobby();
			Transform grid = GameObject.Find("Grid").transform;
			Assert.Equal(10, grid.childCount);
			Assert.Equal(grid.Find("奇幻币10枚").localPosition.y - 105, grid.Find("B5").localPosition.y);
		}
		finally { Host.ResourcesPath = shipped; }
	}

	[Fact]
	public void SelectedRoleAwakensWithChips_ShortChipsOfferThePurchase()
	{
		Lobby();
		Assert.False(Active("Awaken"));
		Touch(400, 440);
		Assert.Equal(6030002, PlayerPrefs.GetInt("SelectHeroID"));
		Click("Awaken");
		// While the awaken prompt is up isCanDo is false; the unpaid chip purchase hands it back.
		Assert.False(ManagerLobby.self.isCanDo);
		Click("AwakenBuy");
		Assert.True(Active("HeroChipWindow"));
		Click("BuyHeroChip");
		Assert.True(ManagerLobby.self.isCanDo);
		Assert.Equal(0, PlayerPrefs.GetInt("HeroChip"));
		AndroidDevice.PayForTest(true);
		Click("Awaken");
		Click("AwakenBuy");
		Click("BuyHeroChip");
		// A paid chip purchase gives 25 chips; awakening takes 20, leaving 5, sets awaken6030002
		// and adds +1 to the caption.
		Assert.Equal(25, PlayerPrefs.GetInt("HeroChip"));
		Click("Awaken");
		Click("AwakenBuy");
		Assert.Equal(5, PlayerPrefs.GetInt("HeroChip"));
		Assert.Equal(1, PlayerPrefs.GetInt("awaken6030002"));
		Assert.Equal("Scout +1|Quick on his feet.", Texts());
		Assert.True(ManagerLobby.self.isCanDo);
		Tab(EM_LobbyState.map);
		Assert.False(Active("Awaken"));
	}

	[Fact]
	public void LockedMapBoughtWithCoinsUnlocks_ShortCoinsShowTheCoinBackdropThenBuy120()
	{
		PlayerPrefs.SetInt("FantasyCoins", 20);
		Lobby();
		Tab(EM_LobbyState.map);
		Touch(740, 440);
		Touch(400, 440);
		MapWindowController map = GameObject.Find("MapPanel").GetComponent<MapWindowController>();
		Assert.True(Active("MapWindow"));
		// Selecting the second map and pressing ok with 20 coins shows a price of 18; paying
		// leaves 2 and unlocks map 102001.
		Assert.Equal(18, map.price);
		Assert.False(ManagerLobby.self.isCanDo);
		Click("GetButton");
		Assert.Equal(2, PlayerPrefs.GetInt("FantasyCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockMap102001"));
		Assert.True(ManagerLobby.self.isCanDo);
		Touch(740, 440);
		Touch(400, 440);
		// The next map costs 36, more than the 2 coins left, so GetButton swaps in the 120-coin
		// backdrop instead of buying.
		Assert.Equal(36, map.price);
		Click("GetButton");
		Assert.Same(map.FantasyCoin120, map.BG.mainTexture);
		AndroidDevice.PayForTest(true);
		// Paid, the button buys 120 coins and 10 super hero chips (2 + 120 = 122) but leaves map
		// 103001 locked.
		Click("GetButton");
		Assert.False(Active("MapWindow"));
		Assert.Equal(122, PlayerPrefs.GetInt("FantasyCoins"));
		Assert.Equal(10, PlayerPrefs.GetInt("SuperHeroChip"));
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockMap103001"));
		Assert.True(ManagerLobby.self.isCanDo);
		Touch(60, 440);
		Touch(400, 440);
		Assert.Equal("Scene_Stage", Application.loadedLevelName);
		Assert.Equal(1, NPCDropManager.Instance.Stage);
	}

	[Fact]
	public void StageTakesTheMapsStageAndLevel_AKillDropsAPickupThatThePlayerTakes()
	{
		Stage(1);
		NPCDropManager drops = NPCDropManager.Instance;
		Assert.Equal(0, drops.Stage);
		Assert.Equal(1, drops.Level);
		// One level step before ok gives Stage 0, Level 1 and 21 for KillCountPlus.
		Assert.Equal(21, drops.KillCountPlus);
		Assert.Equal(8, GameObject.Find("/GUI/GUIMgr#gameplay").layer);
		drops.Drop(new Vector3(1, 0, 2));
		GameObject pickup = GameObject.Find("X(Clone)");
		// The first drop of a fresh save is a milestone pickup with BonusDrop 1; taking it adds
		// 100 to the iap gold.
		Assert.Equal(1, pickup.GetComponent<ItemDropTrigger>().BonusDrop);
		Touches(pickup.GetComponent<ItemDropTrigger>());
		Host.Run(0.1f);
		Assert.Null(GameObject.Find("X(Clone)"));
		Assert.Equal(100, PlayerPrefs.GetInt(SAVEDATATAG.PUBLIC_IAPGOLD.ToString()));
		Assert.Equal("获得金币100", GameObject.Find("DropLabel(Clone)").GetComponent<UILabel>().text);
		GameObject.Find("ManagerStage").SendMessage("Set_Kill", 21);
		Assert.Equal(21, PlayerPrefs.GetInt(SAVEDATATAG.PUBLIC_IAPKILL.ToString()));
	}

	[Fact]
	public void CoinHeroesSpendCoins_BoxesAndCoinsGoThroughBilling_AFailClosesThePanel()
	{
		PlayerPrefs.SetInt("FantasyCoins", 60);
		Stage(0);
		StageManager.Instance.OpenHeroChipPurchaseWindow();
		Click("GetHero");
		// GetHero spends 50 of the 60 coins on 5 hero chips, closes the window and restores
		// timeScale to 1.
		Assert.Equal(10, PlayerPrefs.GetInt("FantasyCoins"));
		Assert.Equal(5, PlayerPrefs.GetInt("HeroChip"));
		Assert.False(Active("StageHeroChipWindow"));
		Assert.Equal(1f, Time.timeScale);
		StageManager.Instance.OpenSuperHeroChipPurchaseWindow();
		// With 10 coins the super hero costs too much, so the coin window opens, and buying coins
		// unpaid changes nothing.
		Click("GetSuperHero");
		Assert.True(Active("StageCoinsWindow"));
		Click("BuyCoins");
		Assert.Equal(10, PlayerPrefs.GetInt("FantasyCoins"));
		UIManager.Instance.OpenRareWindow();
		RareBoxPanel.Instance.isRare = true;
		Click("RareGet");
		Assert.False(Active("RareWindow"));
		Assert.Equal(1f, Time.timeScale);
		AndroidDevice.PayForTest(true);
		UIManager.Instance.OpenRareWindow();
		Click("RareGet");
		Assert.False(Active("RareWindow"));
		// The paid box adds 1000 iap gold and records 15 in SpentRMB.
		Assert.Equal(1000, SAVEDATA.data.gold_iap);
		Assert.Equal(15, PlayerPrefs.GetInt("SpentRMB"));
	}

	[Fact]
	public void ItemDropTrigger_PicksByCumulativeWeights_NoCoinRewardAbove20Coins()
	{
		Host.LoadScene("Scene_Stage");
		Host.Frame();
		UnityEngine.Random.seed = 146; // the lowest roll comes first
		foreach (int coins in new[] { 20, 21 })
		{
			// Cumulative limits: the expected type is the first index whose limit is at least the
			// logged roll. With 21 coins the first two limits are both 10, so type 1, the coin
			// reward, never wins; a roll of 15 gives type 1 with 20 coins but type 2 with 21.
			int[] limits = coins > 20 ? new[] { 10, 10, 20, 30, 50, 80, 100 } : new[] { 10, 20, 30, 40, 60, 80, 100 };
			for (int n = 0; n < 200; n++)
			{
				PlayerPrefs.SetInt("FantasyCoins", coins);
				Host.Log.Clear();
				Touches(Pickup());
				int roll = int.Parse(Host.Log[0]);
				string got = Host.Log.Find(l => l.StartsWith("Got Type:"));
				Assert.Equal("Got Type:" + System.Array.FindIndex(limits, l => roll <= l), got);
			}
		}
	}

	[Fact]
	public void NPCDropManager_DropsAtLifetimeMilestonesAndEvery50thSessionKill_ClampedIntoTheArena()
	{
		Host.LoadScene("Scene_Stage");
		Host.Frame();
		for (int n = 0; n < 150; n++) NPCDropManager.Instance.Drop(Vector3.zero);
		List<int> bonus = new List<int>();
		foreach (GameObject go in Host.Objects()) if (go.name == "X(Clone)") bonus.Add(go.GetComponent<ItemDropTrigger>().BonusDrop);
		// 150 drops on a fresh save leave five pickups, in the host's object order, with these
		// BonusDrop values.
		Assert.Equal(new[] { 1, 10, 50, 100, -1 }, bonus);
		// Each pair is a drop point and where the pickup lands: x and z are clamped to -19..19 and
		// y is kept, so (25,3,-30) lands at (19,3,-19).
		Vector3[,] cases = { { new Vector3(25, 3, -30), new Vector3(19, 3, -19) }, { new Vector3(-20, 0, -20.5f), new Vector3(-19, 0, -19) }, { new Vector3(5, 0, 20), new Vector3(5, 0, 19) } };
		for (int i = 0; i < 3; i++)
		{
			PlayerPrefs.SetInt("FirstHitCount", 0);
			NPCDropManager.Instance.Drop(cases[i, 0]);
			List<GameObject> all = new List<GameObject>(Host.Objects());
			Assert.Equal(cases[i, 1], all[all.Count - 1].transform.localPosition);
		}
	}

	[Fact]
	public void LobbyMenuManager_AwakensOnlyWithTheRolesFullChipCount()
	{
		Lobby();
		LobbyRole.self.SelectRole(6040006);
		// Role 6040006 needs 50 chips: 49 opens the chip window and spends nothing, 50 awakens it
		// and spends them all.
		PlayerPrefs.SetInt("HeroChip", 49);
		LobbyMenuManager.Instance.PurchaseButtonDown();
		Assert.True(Active("HeroChipWindow"));
		Assert.Equal(49, PlayerPrefs.GetInt("HeroChip"));
		PlayerPrefs.SetInt("HeroChip", 50);
		LobbyMenuManager.Instance.PurchaseButtonDown();
		Assert.Equal(0, PlayerPrefs.GetInt("HeroChip"));
		Assert.Equal(1, PlayerPrefs.GetInt("awaken6040006"));
	}
}
