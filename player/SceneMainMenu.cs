// Scene_MainMenu: the GM2 main menu ("GUI") under the NGUI main lobby ("UI Root") and its panels.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the menu in this order: the GM2 "GUI" with ManagerMenu, two top-level gift panels,
	/// the shared NGUI root, and the window buttons. Then come the info and option panels, the sign
	/// panel, the lucky spin and the gift packs.
	/// </summary>
	static void MainMenu()
	{
		Add<ManagerMenu>(Gm2Root());
		// The gift panels that the NGUI gift windows reach through SendToJavaScript, hidden until shown.
		Add<PanelGiftBeginner>(Obj("PanelGiftBeginner", null));
		Add<PanelGiftPack>(Obj("PanelGiftPack", null));
		GameObject root = NguiRoot();
		// NguiRoot has already added this controller and its "Window", so the menu only fills in
		// the remaining fields.
		MainLobbyUIController ui = root.GetComponent<MainLobbyUIController>();
		GameObject window = ui.window;
		Add<XSHelp>(root);

		GameObject[] childs = new GameObject[9];
		string[] names = { "Info", "Help", "Setting", "Sing", "Gift", "Spin", "Shop", "Start", "Exit" };
		// Button passes the clicked object, so each of the nine buttons calls ui.Open with itself.
		// WindowChilds keeps them in the order of names, so childs[5] is "Spin", which LuckySpin
		// uses below.
		for (int i = 0; i < names.Length; i++) childs[i] = Button(names[i], window, ui.Open);
		ui.WindowChilds = childs;
		// "moregame" also opens through ui.Open, but it is not part of WindowChilds.
		Add<dx_moregame>(Button("moregame", window, ui.Open));
		ui._TopPanel = Obj("TopPanel", root);
		// Close, Back and CloseHelp all start inactive and all lead to the same ui.Close.
		ui.CloseBtn = Button("Close", root, g => ui.Close(), false);
		ui.BackBtn = Button("Back", root, g => ui.Close(), false);
		ui.CloseHelp = Button("CloseHelp", root, g => ui.Close(), false);
		GameObject info = Obj("InfoPanel", root, false);
		// InfoPanel holds the panel and then its two pages. Page 1 starts active and page 2
		// inactive, but the whole panel is inactive, so neither page can be found until the panel
		// is shown.
		ui.InfoPanel = new[] { info, Obj("InfoPage1", info), Obj("InfoPage2", info, false) };
		Button("SwitchInfo", info, g => ui.SwitchInfoPanel());
		ui.VersionLabel = Label("Version", info);
		ui.OptionPanel = Obj("OptionPanel", root, false);
		ui.MusicVol = Obj("MusicVol", ui.OptionPanel);
		// Each slider change passes the slider's object, not its value, to the settings method.
		Add<UISlider>(ui.MusicVol).onChange += () => ui.settingMusic(ui.MusicVol);
		ui.SoundVol = Obj("SoundVol", ui.OptionPanel);
		Add<UISlider>(ui.SoundVol).onChange += () => ui.settingSound(ui.SoundVol);

		// These builders need the root that NguiRoot returns. LuckySpin looks up its "Camera"
		// child by name.
		SignPanel(root);
		LuckySpin(root, childs[5]);
		GiftPacks(root);
	}

	// "UI Root" with what every scene's NGUI side shares: the lobby controller, the bridge to the GM2 side
	// (SendToJavaScript), UIManager, the sounds, the box panels and LobbyMenu.
	static GameObject NguiRoot()
	{
		GameObject root = Obj("UI Root", null);
		// Scene_MainMenu, Scene_Lobby and Scene_Stage all call this, so each gets its own copy of
		// these panels.
		MainLobbyUIController ui = Add<MainLobbyUIController>(root);
		Add<SendToJavaScript>(root);
		GameObject camera = Obj("Camera", root);
		Add<Camera>(camera);
		ui.window = Obj("Window", root);
		ui.ClickSound = Clip("click");
		// The two audio sources sit at the scene's top level, not under "UI Root".
		ui.mainLobbySoundSource = Add<AudioSource>(Obj("MainSound", null));
		ui.mainLobbyMusicSource = Add<AudioSource>(Obj("MainMusic", null));

		UIManager manager = root.AddComponent<UIManager>();
		manager.DCamera = camera;
		manager.FirstPanel = Obj("FirstPanel", root, false);
		Button("CloseFirst", manager.FirstPanel, g => manager.CloseFirstPanel());

		GameObject lobbyMenu = Obj("LobbyMenu", root);
		LobbyMenuManager menu = Add<LobbyMenuManager>(lobbyMenu);
		Add<SendToJavaScript>(lobbyMenu);
		// Every window here starts inactive and can only be clicked once its manager shows it.
		menu.Window = Obj("CoinWindow", lobbyMenu, false);
		menu.FantasyCoinsLabel = Label("FantasyCoins", menu.Window);
		menu.StageFantasyWindow = Obj("StageCoinWindow", lobbyMenu, false);
		menu.StageFantasyCoinsLabel = Label("StageFantasyCoins", menu.StageFantasyWindow);
		Button("CloseStageCoins", menu.StageFantasyWindow, g => menu.CloseStageFantasyCoins());
		menu.AwakenButton = Button("Awaken", lobbyMenu, g => menu.ShowAwakenWindow(), false);
		menu.AwakeWindow = Obj("AwakenWindow", lobbyMenu, false);
		menu.AwakenWindowBGTexture = Tex("AwakenBG", menu.AwakeWindow);
		menu.AwakenChipTextures = Arts("chip", 2);
		Button("AwakenBuy", menu.AwakeWindow, g => menu.PurchaseButtonDown());
		Button("AwakenClose", menu.AwakeWindow, g => menu.CloseAwakenWindow());
		menu.HeroChipPurchaseWindow = Obj("HeroChipWindow", lobbyMenu, false);
		Button("BuyHeroChip", menu.HeroChipPurchaseWindow, g => menu.GetHeroChop());
		// The hero chip windows and the super hero chip windows all close through
		// CloseAwakenWindow.
		Button("CloseHeroChip", menu.HeroChipPurchaseWindow, g => menu.CloseAwakenWindow());
		menu.SuperHeroChipPurchaseWindow = Obj("SuperHeroChipWindow", lobbyMenu, false);
		Button("BuySuperHeroChip", menu.SuperHeroChipPurchaseWindow, g => menu.GetSuperHeroChop());
		Button("CloseSuperHeroChip", menu.SuperHeroChipPurchaseWindow, g => menu.CloseAwakenWindow());
		menu.unlockSound = Clip("unlock");

		GameObject rare = Obj("RareBoxPanel", root);
		RareBoxPanel rarePanel = Add<RareBoxPanel>(rare);
		rarePanel.Window = Obj("RareWindow", rare, false);
		rarePanel.PanelBG = Tex("RareBG", rarePanel.Window);
		rarePanel.RareTexture = Art("rarebox");
		rarePanel.GoldTexure = Art("goldbox");
		Button("RareGet", rarePanel.Window, g => rarePanel.GetButtonDown());
		Button("RareOK", rarePanel.Window, g => rarePanel.OKButtonDown());
		Button("RareClose", rarePanel.Window, g => rarePanel.CloseWindow());

		GameObject outside = Obj("OutsideBoxPanel", root);
		OutsideBoxPanel outsidePanel = Add<OutsideBoxPanel>(outside);
		outsidePanel.Window = Obj("OutsideWindow", outside, false);
		outsidePanel.PanelBG = Tex("OutsideBG", outsidePanel.Window);
		// The outside panel reuses the rare panel's texture objects instead of making its own.
		outsidePanel.RareTexture = rarePanel.RareTexture;
		outsidePanel.GoldTexure = rarePanel.GoldTexure;
		Button("OutsideGet", outsidePanel.Window, g => outsidePanel.GetButtonDown());
		Button("OutsideOK", outsidePanel.Window, g => outsidePanel.OKButtonDown());
		return root;
	}

	static void SignPanel(GameObject root)
	{
		GameObject panel = Obj("SignPanel", root);
		SignManager sign = Add<SignManager>(panel);
		sign.Window = Obj("SignWindow", panel, false);
		sign.SignTextureIcon = new List<UISprite>();
		// Builds seven day icons, "Day1" to "Day7", so list index 0 is Day1.
		for (int i = 1; i <= 7; i++) sign.SignTextureIcon.Add(Add<UISprite>(Obj("Day" + i, sign.Window)));
		// getBtn keeps the UISprite that Button added, not the button object itself.
		sign.getBtn = Button("GetSignReward", sign.Window, g => sign.GetReward()).GetComponent<UISprite>();
		Button("CloseSign", sign.Window, g => sign.CloseWindow());
	}

	static void LuckySpin(GameObject root, GameObject spinButton)
	{
		// The spin object goes under the root's "Camera" child. A root without that child makes
		// Find return null, and the .gameObject access then throws.
		GameObject go = Obj("LuckySpin", root.transform.Find("Camera").gameObject);
		LuckySpinManager spin = Add<LuckySpinManager>(go);
		spin.Window = Obj("SpinWindow", go, false);
		GameObject wheel = Obj("Wheel", spin.Window);
		spin.SpinRotation = Add<TweenRotation>(wheel);
		spin.SpinRotation.enabled = false;
		spin.SpinRotation.duration = 4f;
		spin.SpinRotation.eventReceiver = go;
		// When the 4-second rotation finishes, the tween calls ShowRewardResult on go, which holds
		// the LuckySpinManager.
		spin.SpinRotation.callWhenFinished = "ShowRewardResult";
		// Seven angles step by 360/7 and are rounded: 51.43 gives 51, 102.86 gives 103, and 308.57
		// gives 309. They line up with the seven "spinreward" textures.
		spin.SpinRotationList = new List<int> { 0, 51, 103, 154, 206, 257, 309 };
		spin.PlayConutLabel = Label("SpinCountText", spin.Window);
		spin.FreePlayButton = Button("FreeSpin", spin.Window, g => spin.GoFreeSpin());
		spin.FantasyPlayButton = Button("CoinSpin", spin.Window, g => spin.GoFantasySpin());
		Button("CloseSpin", spin.Window, g => spin.CloseWindow());
		spin.RewardResultWindow = Obj("SpinReward", spin.Window, false);
		spin.RewardResultBG = Tex("SpinRewardBG", spin.RewardResultWindow);
		spin.RewardResultTextures = Arts("spinreward", 7);
		Button("GetSpinReward", spin.RewardResultWindow, g => spin.GetReward());
		spin.MoneyLabl = Label("Money", spin.Window);
		spin.FantasyChipLabel = Label("FantasyChips", spin.Window);
		spin.HeroChipLabel = Label("HeroChips", spin.Window);
		spin.SuperHeroChipLabel = Label("SuperHeroChips", spin.Window);
		// The counter hangs under the given spin button. In the main menu that is the "Spin"
		// window button; in the lobby and stage it is a standalone object.
		spin.SpinCounter = Obj("SpinCounter", spinButton);
		Label("LuckSpinCount", spin.SpinCounter);
		spin.SpinSound = Clip("spin");
		spin.rewardSound = Clip("reward");
		spin.onrewardSound = Clip("onreward");
		spin.freeHitSound = Clip("freehit");
		spin.payFantasyCoinWindow = Obj("Pay120Window", spin.Window, false);
		Button("Pay120", spin.payFantasyCoinWindow, g => spin.DoPayFantasyCoin120());
		Button("ClosePay120", spin.payFantasyCoinWindow, g => spin.closeFantasyCoin120());
		spin.FreeGoHitWindow = Obj("FreeGoWindow", go, false);
		Add<TweenScale>(Obj("Texture", spin.FreeGoHitWindow)).enabled = false;
		Button("CloseFreeGo", spin.FreeGoHitWindow, g => spin.CloseFreeGoPopUp());
	}

	static void GiftPacks(GameObject root)
	{
		// GiftPackMag sits on the root itself. Of its two windows, the big pack window starts
		// active and the beginner window starts hidden.
		GiftPackMag gifts = Add<GiftPackMag>(root);
		gifts.FirestUIPanel = Obj("FirstUIPanel", root);
		gifts.WindowBigPack = Obj("BigPackWindow", root);
		gifts.WindowBeginner = Obj("BeginnerWindow", root, false);
		List<GameObject> packs = new List<GameObject>();
		// Each buy button passes itself to BuyToGo. PackBuyBtns holds Item, Summon, Kevin, Bob and
		// then Beginner, and the first four are also names in ChinaMobileTool's commodity table.
		foreach (string pack in new[] { "Item", "Summon", "Kevin", "Bob" }) packs.Add(Button(pack, gifts.WindowBigPack, gifts.BuyToGo));
		packs.Add(Button("Beginner", gifts.WindowBeginner, gifts.BuyToGo));
		gifts.PackBuyBtns = packs.ToArray();
		// Each close button hands its own window to Closed.
		Button("CloseBigPack", gifts.WindowBigPack, g => gifts.Closed(gifts.WindowBigPack));
		Button("CloseBeginner", gifts.WindowBeginner, g => gifts.Closed(gifts.WindowBeginner));
	}
}
