// Scene_Stage: the stage's keeper ("ManagerStage"), the drops (NPCDropManager, the pickup prefab "Prefab/item/X" and
// the floating "Prefabs/DropLabel"), the "Player" that touches pickups, the GM2 gameplay sprite list, and the NGUI
// "UI Root" with the stage's purchase windows ("StagePanel"), the box panel and the lucky spin's popup.
using UnityEngine;

public static partial class Scenes
{
	static void Stage()
	{
		Add<Camera>(Obj("Main Camera", null));
		Add<GUIManager>(Obj("GUIMgr#gameplay", Obj("GUI", null)));
		GameObject root = NguiRoot();
		LuckySpin(root, Obj("Spin", root));
		Add<ManagerStage>(Obj("ManagerStage", null));
		Add<NPCDropManager>(Obj("NPCDropManager", null));
		Add<Collider>(Obj("Player", null));

		GameObject panel = Obj("StagePanel", root);
		StageManager stage = Add<StageManager>(panel);
		stage.HeroChipPurchaseWindow = Obj("StageHeroChipWindow", panel, false);
		Button("GetHero", stage.HeroChipPurchaseWindow, g => stage.GetHeroPurchase());
		Button("CancelHero", stage.HeroChipPurchaseWindow, g => stage.CancelButtonDown());
		stage.SuperHeroChipPurchaseWindow = Obj("StageSuperHeroChipWindow", panel, false);
		Button("GetSuperHero", stage.SuperHeroChipPurchaseWindow, g => stage.GetSuperHeroPurchase());
		Button("CancelSuperHero", stage.SuperHeroChipPurchaseWindow, g => stage.CancelButtonDown());
		stage.FantasyCoinsWindow = Obj("StageCoinsWindow", panel, false);
		Button("BuyCoins", stage.FantasyCoinsWindow, g => stage.buyFantastCoin());
		Button("CloseCoins", stage.FantasyCoinsWindow, g => stage.closeBuyFantastCoinWindow());

		GameObject pickup = Host.Prefab("X", "Prefab/item/X");
		Add<ItemDropTrigger>(pickup);
		Add<Collider>(pickup).isTrigger = true;
		Add<UILabel>(Host.Prefab("DropLabel", "Prefabs/DropLabel"));
	}
}
