/*
 * Checks the game's data rules through its static classes: the activation code, the settings file
 * read at launch, Global's daily pack and max-star rules, and saved values read back after a
 * restart. Most tests call Launch first so that settings and saves are loaded before anything is
 * asserted. Host.Reset(keepPrefs: true) followed by a launch stands for a restart that keeps
 * PlayerPrefs, while a plain Host.Reset clears them as well.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The activation code check, the game settings read at launch, the Global rules, and the saved data read back.
public class DataTests : EngineTest
{
	// The launch object: its Awake reads the settings and the saved data.
	static void Launch() { Scenes.Start(); }

	[Fact]
	public void ActivationCodeNeedsTheWeightedSumInBoundsAndWorksOnce()
	{
		Launch();
		// 1234513 passes while 1234514, one more in the last digit, fails the weighted-sum check.
		Assert.True(ConfigActiveCode.CheckCode(1234513L));
		Assert.False(ConfigActiveCode.CheckCode(1234514L));
		// 1000000 and 9999999 pass the sum, 999999 and 10000000 too, yet all are out of bounds.
		foreach (long l in new long[] { 999999L, 1000000L, 9999999L, 10000000L }) Assert.False(ConfigActiveCode.CheckCode(l));
		Assert.False(ConfigActiveCode.CheckCode("1234514"));
		Assert.True(ConfigActiveCode.CheckCode("1234513"));
		Assert.False(ConfigActiveCode.CheckCode("2580146"));
		Assert.Equal("1234513", ConfigActiveCode.GetCode());
		ActiveRewardInfo[] reward = ConfigActiveCode.GetRewardInfo();
		Assert.Equal(0, reward[0].type);
		Assert.Equal(5000, reward[0].count);
	}

	[Fact]
	public void APackCanBeBoughtFirstThenOnceADay()
	{
		string today = DateTime.Now.ToString("yyyy/MM/dd");
		// An empty buy time counts as never bought: buying is allowed and, as the next assert
		// shows, no date is stamped.
		Global.buyPackTime = "";
		Assert.True(Global.CanBuyPack());
		Assert.Equal("", Global.buyPackTime);
		// Yesterday's date in the same yyyy/MM/dd form allows a buy that stamps today's date, so a
		// second call on the same day is refused.
		Global.buyPackTime = DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd");
		Assert.True(Global.CanBuyPack());
		Assert.Equal(today, Global.buyPackTime);
		Assert.False(Global.CanBuyPack());
	}

	[Fact]
	public void MaxStarAddsUpgradeAndStarPlusMapsCappedOnlyWithStarPlus()
	{
		Launch();
		SAVEDATA.data.mobileStar = 10;
		// With mobileStar at 10 and no star-plus entry for role 6040006, the max star is 12.
		Assert.Equal(12, Global.GetCharacterMaxStar(6040006));
		C_ROLESTARPLUS plus = new C_ROLESTARPLUS();
		plus.list_map.AddRange(new[] { 101001, 102001, 103001, 105001, 106001 });
		// Five star-plus maps raise that to 15, three more rather than five.
		SAVEDATA.data.roleStarPlus[6040006] = plus;
		Assert.Equal(15, Global.GetCharacterMaxStar(6040006));
		SAVEDATA.data.mobileStar = 1;
		// Dropping mobileStar from 10 to 1 takes the max from 15 to 8, with the star-plus entry
		// still in place.
		Assert.Equal(8, Global.GetCharacterMaxStar(6040006));
	}

	[Fact]
	public void LaunchReadsTheShippedSettings()
	{
		Launch();
		Assert.Equal("En/", Global.LocalPath);
		Assert.Equal("1.0", MyGameSetting.ver);
		Assert.Equal("1.0", PlayerPrefs.GetString("NowGmaeVersion"));
		Assert.True(MyGameSetting.bIap);
		Assert.Equal(new[] { "com.game.iap.coin10", "com.game.iap.coin20", "com.game.iap.coin30", "com.game.iap.coin60", "com.game.iap.coin120" }, MyGameSetting.iapName);
		Assert.Equal("Invalid activation code", MyTips.GetTip(41));
	}

	[Fact]
	public void SettingsPickTheSystemLanguageOrTheFilesAndAnEmptyFileChangesNothing()
	{
		string shipped = Host.ResourcesPath, dir = Path.Combine(Path.GetTempPath(), "game-tests-res");
		Directory.CreateDirectory(Path.Combine(dir, "GameSetting"));
		string file = Path.Combine(dir, "GameSetting", "MyGameSetting.txt");
		string blocks = "1,banner,30\n1,100,wall,20\n0\n0\n0,0\n1\n2,inter,5\n2,50,board\n1\n0\n0,0\n1\n";
		try
		{
			Host.ResourcesPath = dir;
			// The second line picks the language block; 0 follows the system language, which the
			// host reports as English.
			File.WriteAllText(file, "head\n0\n" + blocks + "K,com.x,a;\n1\n2.0\n");
			Host.Reset(keepPrefs: true);
			MyGameSetting.Init();
			// The system says "en": English, with its block's ad and offer wall.
			Assert.Equal(1, MyGameSetting.Language_Type);
			Assert.Equal("En/", Global.LocalPath);
			Assert.Equal("banner", MyGameSetting.Ad_String);
			Assert.Equal(30, MyGameSetting.Ad_Int);
			Assert.Equal("wall", MyGameSetting.OfferWall_String);
			Assert.Equal(20, MyGameSetting.OfferWall_Int);
			Assert.Equal(100, MyGameSetting.ConsumeBasePoint);
			Assert.False(MyGameSetting.bIap);
			Assert.Equal(new[] { "com.x.a" }, MyGameSetting.iapName);
			Assert.Equal("2.0", MyGameSetting.ver);
			// A language line of 3 selects the zh_CN path and the second block's ad, offer wall
			// and base point.
			File.WriteAllText(file, "head\n3\n" + blocks + "K,com.x,a;\n1\n3.0\n");
			Host.Reset(keepPrefs: true);
			MyGameSetting.Init();
			Assert.Equal("zh_CN/", Global.LocalPath);
			Assert.Equal("inter", MyGameSetting.Ad_String);
			Assert.Equal("board", MyGameSetting.OfferWall_String);
			Assert.Equal(50, MyGameSetting.ConsumeBasePoint);
			// An empty file leaves the values from the last read, so the version stays 3.0.
			File.WriteAllText(file, "");
			Host.Reset(keepPrefs: true);
			MyGameSetting.Init();
			Assert.Equal("3.0", MyGameSetting.ver);
		}
		finally
		{
			Host.ResourcesPath = shipped;
			Host.Reset(keepPrefs: true);
			MyGameSetting.Init();
		}
	}

	[Fact]
	public void WhatIsSavedIsThereAfterARestartAndNothingSavedMeansStartingValues()
	{
		Launch();
		SAVEDATA.data.AddGold(300);
		SAVEDATA.data.AddIapGold(2000);
		// Buying 3 of item 8010001 costs 100 gold, so the 300 added comes back as 200 after the
		// restart.
		SAVEDATA.data.BuyItem(8010001, 3, 100);
		SAVEDATA.AddIapKill(1888);
		ConfigActiveCode.CheckCode("1234513");
		SoundManager.vol_music = 0.25f;
		SoundManager.vol_sound = 0.5f;
		GameSaveLoad.SaveGold();
		GameSaveLoad.SaveOwnItem();
		GameSaveLoad.SaveKill();
		GameSaveLoad.SaveActiveCode();
		GameSaveLoad.SaveVol_Music();
		GameSaveLoad.SaveVol_Sound();
		GameSaveLoad.SaveGetBeginnerGift();
		PlayerPrefs.SetString(SAVEDATATAG.BUYPACKTIME.ToString(), "2020/01/01");
		// Replacing the data and the volumes in memory means every value checked below can only
		// come from PlayerPrefs.
		SAVEDATA.data = new SAVEDATA();
		SoundManager.vol_music = SoundManager.vol_sound = 1f;

		Host.Reset(keepPrefs: true);
		Launch();
		Assert.Equal(200, SAVEDATA.data.gold);
		Assert.Equal(2000, SAVEDATA.data.gold_iap);
		Assert.Equal(3, SAVEDATA.data.item_own[8010001]);
		Assert.Equal(1888, SAVEDATA.data.kill_iap);
		Assert.True(ConfigActiveCode.IsAlreadyGetReward());
		Assert.Equal(0.25f, SoundManager.vol_music);
		Assert.Equal(0.5f, SoundManager.vol_sound);
		Assert.True(Global.isGetBeginnerGift);
		Assert.Equal("2020/01/01", Global.buyPackTime);

		// A reset without keepPrefs empties PlayerPrefs, so this launch gives starting values.
		Host.Reset();
		Launch();
		Assert.Equal(0, SAVEDATA.data.gold_iap);
		Assert.Empty(SAVEDATA.data.item_own);
		Assert.False(ConfigActiveCode.IsAlreadyGetReward());
		Assert.Equal(1f, SoundManager.vol_music);
		Assert.False(Global.isGetBeginnerGift);
		Assert.Equal("", Global.buyPackTime);
	}
}
