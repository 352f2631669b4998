/*
 * Checks how the plugin wrappers hand their results back to callbacks: alert and edit views,
 * Google in-app purchases, MM billing, Game Center matches and peer sessions, analytics, movies,
 * memory warnings and ChinaMobileTool's DirectPay and BuyGold. Most results are queued and reach
 * their handlers only on the next Host.Frame or Run, so several tests assert that nothing has been
 * heard before that step. Receiver gives back a plugin's receiving GameObject when a reset has
 * removed it. Static events and flags, such as the auto-update setting, outlive a test unless the
 * test undoes them.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using com.unity3d.player;
using com.UnityAlertViewPlugin;
using com.UnityGoogleIapPlugin;
using UnityEngine;
using Xunit;

// The plugin wrappers against the device stand-ins, and ChinaMobileTool's billing.
public class PluginTests : EngineTest
{
	// A plugin's receiver is made by its class's static initializer, once: after a reset it is made again.
	static void Receiver<T>(string name) where T : Component
	{
		// The runtime runs a static constructor at most once per process, so after a reset this
		// call may do nothing and the missing receiver is added by name below.
		RuntimeHelpers.RunClassConstructor(typeof(T).TypeHandle);
		if (!GameObject.Find(name)) new GameObject(name).AddComponent<T>();
	}

	[Fact]
	public void AnAlertAndAnEditViewReportTheirAnswerOnce()
	{
		List<string> got = new List<string>();
		AlertViewPlugin.showAlertView("", "Sure?", new[] { "OK", "Cancel" }, b => got.Add("alert " + b));
		AlertViewPlugin.showEditView("", "Code?", "", new[] { "OK", "Cancel" }, (b, text) => got.Add("edit " + b + " " + text));
		// Answers go to the newest open dialog first: the first answer reaches the edit view, the
		// second reaches the alert, and a third finds none open and returns false.
		Assert.True(AlertViewWrapper.Answer(0, "1234567"));
		Assert.True(AlertViewWrapper.Answer(1, ""));
		Assert.False(AlertViewWrapper.Answer(0, ""));
		Assert.Empty(got);
		// The callbacks run only once time passes, in the order the answers were given.
		Host.Run(0.1f);
		Assert.Equal(new[] { "edit 0 1234567", "alert 1" }, got);
	}

	[Fact]
	public void InTheEditorTheGuiDialogAnswers()
	{
		Host.IsEditor = true;
		int got = -1;
		AlertViewPlugin.showAlertView("", "Sure?", new[] { "OK", "Cancel" }, b => got = b);
		Host.Frame();
		// In the editor the dialog is drawn as GUI buttons in brackets; pressing Cancel reports
		// index 1, and the dialog object is gone after the run.
		Assert.Contains("[Cancel]", Host.GuiLines);
		Host.PressButton("Cancel");
		Host.Run(1f);
		Assert.Equal(1, got);
		Assert.DoesNotContain(Host.Objects(), go => go.name.StartsWith("AlertView"));
	}

	[Fact]
	public void InAppPurchasesInitParseProductsAndAnswerUnpaid()
	{
		Receiver<InAppPurchasePlugin>("InAppPurchasePluginReceive#");
		GoogleIapWrapper.Store["gold"] = new[] { "$0.99", "Gold", "100 gold" };
		InAppPurchasePlugin.ProductData[] products = null;
		string cancelled = null;
		InAppPurchasePlugin.onProductsRequestDidReceiveResponse += p => products = p;
		InAppPurchasePlugin.onCancelledTransaction += id => cancelled = id;
		// Only "gold" has a store entry, so the response holds a single product, and an unpaid
		// purchase reports its id as cancelled.
		InAppPurchasePlugin.requestProductData(new[] { "gold", "gems" });
		InAppPurchasePlugin.purchaseProduct("gold");
		Host.Frame();
		Assert.True(InAppPurchasePlugin.canMakePayments());
		Assert.Equal("$0.99 Gold", Assert.Single(products).price + " " + products[0].title);
		Assert.Equal("gold", cancelled);

		InAppPurchasePlugin.setInAppPurchaseAutoUpdate(true);
		AndroidDevice.PayForTest(true);
		InAppPurchasePlugin.purchaseProduct("gold");
		Host.Frame();
		// With auto-update on, a paid purchase is marked as purchased by the next frame.
		Assert.True(InAppPurchasePlugin.isProductPurchased("gold"));
		// On the phone the store answers the restore on a later frame: nothing owned, finished.
		bool finished = false;
		InAppPurchasePlugin.onRestoreCompletedTransactionsFinished += () => finished = true;
		// On the device the restore clears the purchased state and the updated flag at once; the
		// store's answer on the next frame sets the flag and calls the finished handler.
		InAppPurchasePlugin.restoreCompletedTransactions();
		Assert.False(InAppPurchasePlugin.isProductPurchased("gold") || InAppPurchasePlugin.isInAppPurchaseUpdated);
		Host.Frame();
		Assert.True(InAppPurchasePlugin.isInAppPurchaseUpdated && finished);
		Host.IsEditor = true;
		// In the editor the restore sets the flag within the call, with no frame in between.
		InAppPurchasePlugin.restoreCompletedTransactions();
		Assert.True(InAppPurchasePlugin.isInAppPurchaseUpdated);
		// The setting is static, so it is turned off again for later tests.
		InAppPurchasePlugin.setInAppPurchaseAutoUpdate(false);
	}

	[Fact]
	public void APayResultReachesTheLatestHandler()
	{
		List<string> heard = new List<string>();
		// Both payments are answered on the next frame, and each answer goes to the handler
		// registered last: the first handler never hears anything, and both results read state 0
		// with their own code.
		MMEgamePlugin.Pay("001", true, false, (state, name) => heard.Add("first"));
		MMEgamePlugin.Pay("002", true, false, (state, name) => heard.Add(state + " " + name));
		Assert.Empty(heard);
		Host.Frame();
		Assert.Equal(new[] { "0 001", "0 002" }, heard);
		MMEgamePlugin.callExit();
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void AMatchElectsTheLowestIdAsHostUntilEveryoneLeaves()
	{
		List<string> received = new List<string>();
		GameKitNetwork.onNetworkDidReceiveData += (m, from) => received.Add(from + ":" + m);
		GameKitNetwork.showMatchmaker(3, 4);
		// With only G:2 joined, the match is not yet connected; once G:0 joins it is, and the
		// lowest id, G:0, is host rather than the local player.
		GameCenterMultiplayerPlugin.PlayerConnects("G:2");
		Host.Frame();
		Assert.False(GameKitNetwork.isConnected);
		GameCenterMultiplayerPlugin.PlayerConnects("G:0");
		Host.Frame();
		Assert.True(GameKitNetwork.isConnected);
		Assert.Equal("G:0", GameKitNetwork.logicalHostId);
		Assert.False(GameKitNetwork.isLogicalHost);
		Assert.Equal("", GameKitNetwork.sendMessage("hi", true));
		// The data from G:2 is delivered on the next frame, and voice chat is then up with G:0.
		GameCenterMultiplayerPlugin.PlayerSends("G:2", "move");
		Assert.True(GameKitNetwork.startVoiceChat());
		Host.Frame();
		Assert.Equal(new[] { "G:2:move" }, received);
		Assert.True(GameKitNetwork.isVoiceChatConnectedWith("G:0"));

		// When G:0 leaves, the local player becomes host; when G:2 leaves as well, the match drops
		// and the host id turns empty.
		GameCenterMultiplayerPlugin.PlayerLeaves("G:0");
		Host.Frame();
		Assert.True(GameKitNetwork.isLogicalHost);
		Assert.False(GameKitNetwork.isVoiceChatConnectedWith("G:0"));
		GameCenterMultiplayerPlugin.PlayerLeaves("G:2");
		Host.Frame();
		Assert.False(GameKitNetwork.isConnected);
		Assert.Equal("", GameKitNetwork.logicalHostId);
		Assert.False(GameKitNetwork.isLogicalHost);
	}

	[Fact]
	public void ALostBluetoothPeerEndsTheSession()
	{
		GameKitNetwork.showPeerPicker();
		// The local player takes P:1 beside the connected P:0; once the peer leaves, the session
		// ends with no remote ids.
		GameCenterPeer2PeerPlugin.PeerConnects("P:0");
		Host.Frame();
		Assert.Equal(new[] { "P:0" }, GameKitNetwork.remoteIds);
		Assert.Equal("P:1", GameKitNetwork.localId);
		GameCenterPeer2PeerPlugin.PeerLeaves();
		Host.Frame();
		Assert.False(GameKitNetwork.isConnected);
		Assert.Empty(GameKitNetwork.remoteIds);
	}

	[Fact]
	public void AnalyticsCallsReachTheTracker()
	{
		GoogleAnalytics.Init("UA-1", "Menu");
		GoogleAnalytics.TrackEvent("shop", "buy", "gold", 3);
		GoogleAnalytics.TrackPageView("Lobby");
		GoogleAnalytics.SetCustomVariableAtIndex(1, "hero", "Kevin");
		// After StopTrack a page view is not sent, and a dropped-view line is logged instead.
		GoogleAnalytics.StopTrack();
		GoogleAnalytics.TrackPageView("Shop");
		Assert.True(Logged("[analytics] start UA-1 page Menu"));
		Assert.True(Logged("[analytics] event shop/buy/gold/3"));
		Assert.True(Logged("[analytics] page Lobby") && !Logged("page Lobby dropped"));
		Assert.True(Logged("[analytics] variable 1 hero=Kevin"));
		Assert.True(Logged("[analytics] stop"));
		Assert.True(Logged("[analytics] page Shop dropped: no tracker"));
	}

	[Fact]
	public void OneMovieAtATimeAndItsFinishCallbackOnce()
	{
		int first = 0, second = 0, next = 0;
		// The second call arrives while intro plays, so it is refused and its callback never runs.
		// Intro's finish callback starts another movie, so isPlaying is still true after 1.5
		// seconds, and turns false only once that movie ends too.
		MoviePlayerPlugin.playMovieFile("intro", "mp4", () => { first++; MoviePlayerPlugin.playMovieFile("next", "mp4", () => next++); });
		MoviePlayerPlugin.playMovieFile("other", "mp4", () => second++);
		Assert.True(Logged("Can't play multiple movies"));
		Host.Run(0.5f);
		Assert.True(MoviePlayerPlugin.isPlaying);
		Host.Run(1f);
		Assert.Equal(1, first);
		Assert.Equal(0, second);
		Assert.True(MoviePlayerPlugin.isPlaying);
		Host.Run(1.5f);
		Assert.Equal(1, next);
		Assert.False(MoviePlayerPlugin.isPlaying);
	}

	[Fact]
	public void AMemoryWarningReachesSubscribers()
	{
		int level = -1;
		AppNotificationPlugin.EventType_Int handler = l => level = l;
		// The handler goes on the static event before the receiver exists, and is removed
		// afterwards so later tests do not call it.
		AppNotificationPlugin.onAppDidReceiveMemoryWarning += handler;
		Receiver<AppNotificationPlugin>("AppNotificationPlugin#");
		// The string "2" from the native message becomes level 2, which is Urgent.
		UnityPlayer.UnitySendMessage("AppNotificationPlugin#", "OnAppDidReceiveMemoryWarning", "2");
		Host.Frame();
		AppNotificationPlugin.onAppDidReceiveMemoryWarning -= handler;
		Assert.Equal(OSMemoryNotificationLevel.Urgent, level);
	}

	[Fact]
	public void ChinaMobileToolFailsUnpaidAndPaysWithTheCommodityCode()
	{
		List<string> got = new List<string>();
		// The commodity code comes from tableCommodity, and with no payment set DirectPay reports
		// failure on the next frame.
		ChinaMobileTool.self.DirectPay((string)ChinaMobileTool.tableCommodity["RareBox"], "RareBox", c => got.Add("paid " + c), () => got.Add("failed"));
		Host.Frame();
		AndroidDevice.PayForTest(true);
		// Once paid, BuyGold hands the callback the commodity code stored under "120".
		ChinaMobileTool.BuyGold("120", c => got.Add("gold " + c));
		Host.Frame();
		Assert.Equal(new[] { "failed", "gold " + ChinaMobileTool.tableCommodity["120"] }, got);
	}
}
