// Scene_Lobby: the GM2 lobby ("GUI" with ManagerLobby and its seven screens) under the NGUI "UI Root" with the lobby's
// parts: the awaken windows (LobbyMenu), the map unlock window ("MapPanel") and the shop ("ShopPanel").
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Registers both scene builders with Host under the names that Host.LoadScene takes;
	/// Scenes.Register calls this after it registers the logo and main menu scenes.
	/// </summary>
	public static void RegisterLobbyAndStage()
	{
		Host.RegisterScene("Scene_Lobby", Lobby);
		Host.RegisterScene("Scene_Stage", Stage);
	}

	/// <summary>
	/// Builds the GM2 side first, then the shared NGUI root from NguiRoot, then hangs the map and
	/// shop panels under that root.
	/// </summary>
	static void Lobby()
	{
		Add<ManagerLobby>(Gm2Root());
		GameObject root = NguiRoot();
		// The lobby has no main-menu "Spin" button, so a standalone "Spin" object under the root
		// takes the spin counter that LuckySpin adds.
		LuckySpin(root, Obj("Spin", root));

		GameObject mapPanel = Obj("MapPanel", root);
		MapWindowController map = Add<MapWindowController>(mapPanel);
		Add<SendToJavaScript>(mapPanel);
		// The map window starts inactive, so the click command's GameObject.Find cannot reach
		// GetButton or CloseMap until the window is shown.
		map.MapWindow = Obj("MapWindow", mapPanel, false);
		map.BG = Tex("MapBG", map.MapWindow);
		map.BGs = Arts("map", 4);
		map.FantasyCoin120 = Art("coin120");
		Button("GetButton", map.MapWindow, g => map.Buy()).transform.localPosition = new Vector3(0, -92, 0);
		Button("CloseMap", map.MapWindow, g => map.Close());

		GameObject shopPanel = Obj("ShopPanel", root);
		ShopItemManager shop = Add<ShopItemManager>(shopPanel);
		Add<SendToJavaScript>(shopPanel);
		shop.ShopWindow = Obj("ShopWindow", shopPanel, false);
		shop.Grid = Obj("Grid", shop.ShopWindow).transform;
		shop.Select_ui = Obj("Select_ui", shop.ShopWindow);
		shop.HotPurchase = Obj("HotPurchase", shop.ShopWindow);
		shop.Dec = Label("Dec", shop.ShopWindow);
		Button("ShopPurchase", shop.ShopWindow, g => shop.onShopPopUpToGo());
		shop.PopupWindow = Obj("PopupWindow", shop.ShopWindow, false);
		shop.PopBg = Tex("PopBg", shop.PopupWindow);
		// Arts builds a list of six textures named "pop0" to "pop5", and ToArray hands them over
		// as an array.
		shop.PopTexture = Arts("pop", 6).ToArray();
		Button("ShopBuy", shop.PopupWindow, g => shop.onShopBuyBtnToGp());
		Button("ShopPopClose", shop.PopupWindow, g => shop.onShopPopUpClose());
		GameObject item = Host.Prefab("ShopItem");
		Add<UISprite>(item);
		Add<UIEventListener>(item);
		// The pulse tween starts disabled and is handed to ItemInfo as _TweenScale on the prefab
		// that ShopItemManager gets as ShopItem.
		TweenScale pulse = Add<TweenScale>(item);
		pulse.enabled = false;
		Add<ItemInfo>(item)._TweenScale = pulse;
		shop.ShopItem = item;
	}
}
