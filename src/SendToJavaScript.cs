/*
 * Public entry points that forward each call to a singleton `self` instance of a lobby, menu, shop
 * or gift component, or write to static state on ManagerLobby and SAVEDATA. OnCMBDirectPayToGo
 * takes an item name and either starts a ChinaMobileTool payment or calls a handler directly. When
 * it starts a payment, it passes one of this class's success handlers along with OnBillingFail.
 * Success handlers update PlayerPrefs counters such as SpentRMB, FantasyCoins and chip counts.
 * They then notify scene objects found by name through SendMessage, branching on whether
 * Scene_Stage is loaded. These calls depend on the named singletons and GameObjects existing in
 * the current scene.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class SendToJavaScript : UnityEngine.MonoBehaviour
{
	public SendToJavaScript()
	{
	}
	
	public virtual void Start()
	{
	}
	
	/// <summary>
	/// Toggles lobby input on ManagerLobby's singleton; the purchase handlers below pass true to
	/// turn it back on.
	/// </summary>
	public virtual void SetManagerLobbyUI(bool canDo)
	{
		ManagerLobby.self.isCanDo = canDo;
	}
	
	public virtual void SelectRole()
	{
		LobbyRole.self.SelectRole(-100);
	}
	
	/// <summary>
	/// Only sets static fields and changes no UI itself, so any effect depends on ManagerLobby
	/// reading firstState and bIap later.
	/// </summary>
	public virtual void GoToIAP()
	{
		ManagerLobby.firstState = EM_LobbyState.iap;
		ManagerLobby.bIap = true;
	}
	
	/// <summary>
	/// Turns lobby input back on and cancels any pending unlock on the lobby map.
	/// </summary>
	public virtual void SetCloseMapManagerLobbyUI()
	{
		ManagerLobby.self.isCanDo = true;
		LobbyMap.self.CancelUnlock();
	}
	
	/// <summary>
	/// Adds to SAVEDATA's iap gold and saves it immediately; RareBox and GoldenBox use this outside
	/// Scene_Stage.
	/// </summary>
	public virtual void Set_Gold(int Gold)
	{
		SAVEDATA.data.AddIapGold(Gold);
		GameSaveLoad.SaveGold();
	}
	
	public virtual void GetGold()
	{
		// Throws a NullReferenceException if no object named "UI Root" is in the scene.
		UnityEngine.GameObject.Find("UI Root").SendMessage("SetGold", SAVEDATA.data.gold_iap);
		UnityEngine.Debug.Log(SAVEDATA.data.gold_iap);
	}
	
	public virtual void Set_Kill(int Kill)
	{
		// Unlike Set_Gold, the kill count goes through a static SAVEDATA method rather than
		// SAVEDATA.data.
		SAVEDATA.AddIapKill(Kill);
		GameSaveLoad.SaveKill();
	}
	
	public virtual void IapToGO()
	{
		MenuBegin.self.IapToGO();
	}
	
	public virtual void StartToGo()
	{
		MenuBegin.self.StartToGo();
	}
	
	public virtual void ExitToGo()
	{
		MenuBegin.self.ExitToGo();
	}
	
	public virtual void giftPackToGO()
	{
		MenuBegin.self.giftPackToGO();
	}
	
	public virtual void callLobby()
	{
		UnityEngine.Debug.Log("In the CallLobby prepaer to SendMessage");
		LobbyMap.self.unLockMap();
	}
	
	/// <summary>
	/// Two overloads let callers pass flag as an int or a string; each forwards to the LobbyIap.Buy
	/// of the same type.
	/// </summary>
	public virtual void callLobbyIapToBuy(int flag)
	{
		LobbyIap.self.Buy(flag);
	}
	
	public virtual void callLobbyIapToBuy(string flag)
	{
		LobbyIap.self.Buy(flag);
	}
	
	public virtual void sendShopItmeSelect(UnityEngine.GameObject Item)
	{
		LobbyIap.self.nowSelectItem(Item);
	}
	
	public virtual void OnBuyBeginnerToGo()
	{
		PanelGiftBeginner.self.OnBuyBeginnerToGo();
	}
	
	public virtual void OnGiftPackToGo(string name)
	{
		PanelGiftPack.self.OnGiftPackToGo(name);
	}
	
	public virtual void OnSaveOptionToGo(string volData)
	{
		MenuOption.self.Set_SaveOption(volData);
	}
	
	public virtual void OnCMBDirectPayToGo(string ItemName)
	{
		string text = ItemName;
		// Names must match exactly, case included, and an unknown name does nothing.
		if (text == "RareBox")
		{
			// Looks up the payment code for the item, taken as a string or coerced by the Boo
			// runtime; RareBox runs on success and OnBillingFail on failure.
			object obj = ChinaMobileTool.tableCommodity[ItemName];
			ChinaMobileTool.self.DirectPay((string)((obj as string) ?? RuntimeServices.Coerce(obj, typeof(string))), ItemName, RareBox, OnBillingFail);
		}
		else if (text == "GoldenBox")
		{
			object obj = ChinaMobileTool.tableCommodity[ItemName];
			ChinaMobileTool.self.DirectPay((string)((obj as string) ?? RuntimeServices.Coerce(obj, typeof(string))), ItemName, GoldenBox, OnBillingFail);
		}
		else if (text == "MagicHero")
		{
			// MagicHero and MagicSuperHero start no payment and run their handler at once.
			MagicHero();
		}
		else if (text == "MagicSuperHero")
		{
			MagicSuperHero();
		}
		else if (text == "HeroChip25")
		{
			object obj = ChinaMobileTool.tableCommodity[ItemName];
			ChinaMobileTool.self.DirectPay((string)((obj as string) ?? RuntimeServices.Coerce(obj, typeof(string))), ItemName, payHeroChopToGO, OnBillingFail);
		}
		else if (text == "SuperHeroChip25")
		{
			object obj = ChinaMobileTool.tableCommodity[ItemName];
			ChinaMobileTool.self.DirectPay((string)((obj as string) ?? RuntimeServices.Coerce(obj, typeof(string))), ItemName, paySuperHeroChopToGO, OnBillingFail);
		}
		else if (text == "120")
		{
			// "120" goes through BuyGold instead of DirectPay, and no failure callback is passed.
			ChinaMobileTool.BuyGold(ItemName, Luck_payFantasyCoins120);
		}
	}
	
	public virtual void RareBox(string commodity)
	{
		// Each RareBox purchase adds 15 to SpentRMB.
		UnityEngine.PlayerPrefs.SetInt("SpentRMB", UnityEngine.PlayerPrefs.GetInt("SpentRMB") + 15);
		UnityEngine.Debug.Log("Successed to buy RareBox !");
		// In Scene_Stage, 1000 gold is sent to ManagerStage and not saved here; elsewhere, 2000
		// gold is saved through Set_Gold and 40 FantasyCoins are added.
		if (UnityEngine.Application.loadedLevelName == "Scene_Stage")
		{
			UnityEngine.GameObject.Find("ManagerStage").SendMessage("Set_Gold", 1000);
			UnityEngine.GameObject.Find("LobbyMenu").SendMessage("SetStageFantasyCoins");
			UnityEngine.GameObject.Find("RareBoxPanel").SendMessage("CloseWindow");
		}
		else
		{
			Set_Gold(2000);
			UnityEngine.PlayerPrefs.SetInt("FantasyCoins", UnityEngine.PlayerPrefs.GetInt("FantasyCoins") + 40);
			UnityEngine.GameObject.Find("LobbyMenu").SendMessage("SetStageFantasyCoins");
			UnityEngine.GameObject.Find("RareBoxPanel").SendMessage("CloseWindow");
		}
	}
	
	public virtual void GoldenBox(string commodity)
	{
		UnityEngine.PlayerPrefs.SetInt("SpentRMB", UnityEngine.PlayerPrefs.GetInt("SpentRMB") + 29);
		UnityEngine.Debug.Log("Successed to buy GoldenBox !");
		if (UnityEngine.Application.loadedLevelName == "Scene_Stage")
		{
			int gold = 0;
			int simType = MMEgamePlugin.getSIMType();
			// Trace: simType 0 gives 2500 gold, while 1, 2 or any other value gives 2000.
			if (0 == simType)
			{
				gold = 2500;
			}
			else
			{
				if (1 == simType)
				{
					gold = 2000;
				}
				else
				{
					if (2 == simType)
					{
						gold = 2000;
					}
					else
					{
						gold = 2000;
					}
				}
			}
			UnityEngine.GameObject.Find("ManagerStage").SendMessage("Set_Gold", gold);
			UnityEngine.GameObject.Find("LobbyMenu").SendMessage("SetStageFantasyCoins");
			UnityEngine.GameObject.Find("LuckySpin").SendMessage("OpFreeGoPopUp");
		}
		else
		{
			// Outside the stage, 5000 gold is saved and 88 FantasyCoins added, and the lobby menu
			// gets SetFantasyCoins rather than SetStageFantasyCoins.
			Set_Gold(5000);
			UnityEngine.PlayerPrefs.SetInt("FantasyCoins", UnityEngine.PlayerPrefs.GetInt("FantasyCoins") + 88);
			UnityEngine.GameObject.Find("LobbyMenu").SendMessage("SetFantasyCoins");
			UnityEngine.GameObject.Find("RareBoxPanel").SendMessage("CloseWindow");
			UnityEngine.GameObject.Find("LuckySpin").SendMessage("OpFreeGoPopUp");
		}
	}
	
	public virtual void MagicHero()
	{
		UnityEngine.Debug.Log("Successed to buy MagicHero !");
		// Takes 50 FantasyCoins with no balance check (120 becomes 70), then adds 5 HeroChip.
		UnityEngine.PlayerPrefs.SetInt("FantasyCoins", UnityEngine.PlayerPrefs.GetInt("FantasyCoins") - 50);
		UnityEngine.GameObject.Find("LobbyMenu").SendMessage("SetStageFantasyCoins");
		UnityEngine.PlayerPrefs.SetInt("HeroChip", UnityEngine.PlayerPrefs.GetInt("HeroChip") + 5);
		UnityEngine.GameObject.Find("StagePanel").SendMessage("CancelButtonDown");
	}
	
	public virtual void payHeroChopToGO(string commodity)
	{
		UnityEngine.Debug.Log("Successed to buy HeroChip X25 !");
		// Runs after a successful payment: adds 29 to SpentRMB and 25 HeroChip, then turns lobby
		// input back on.
		UnityEngine.PlayerPrefs.SetInt("SpentRMB", UnityEngine.PlayerPrefs.GetInt("SpentRMB") + 29);
		UnityEngine.PlayerPrefs.SetInt("HeroChip", UnityEngine.PlayerPrefs.GetInt("HeroChip") + 25);
		SetManagerLobbyUI(true);
	}
	
	public virtual void paySuperHeroChopToGO(string commodity)
	{
		UnityEngine.Debug.Log("Successed to buy SuperHeroChip X25 !");
		UnityEngine.PlayerPrefs.SetInt("SpentRMB", UnityEngine.PlayerPrefs.GetInt("SpentRMB") + 29);
		UnityEngine.PlayerPrefs.SetInt("SuperHeroChip", UnityEngine.PlayerPrefs.GetInt("SuperHeroChip") + 25);
		SetManagerLobbyUI(true);
	}
	
	public virtual void MagicSuperHero()
	{
		UnityEngine.Debug.Log("Successed to buy MagicSuperHero !");
		// Same as MagicHero, but it credits SuperHeroChip.
		UnityEngine.PlayerPrefs.SetInt("FantasyCoins", UnityEngine.PlayerPrefs.GetInt("FantasyCoins") - 50);
		UnityEngine.GameObject.Find("LobbyMenu").SendMessage("SetStageFantasyCoins");
		UnityEngine.PlayerPrefs.SetInt("SuperHeroChip", UnityEngine.PlayerPrefs.GetInt("SuperHeroChip") + 5);
		UnityEngine.GameObject.Find("StagePanel").SendMessage("CancelButtonDown");
	}
	
	public virtual void Luck_payFantasyCoins120(string commodity)
	{
		// The 10 SuperHeroChip bonus is given only while the FirstFantasyCoins120 key is absent,
		// so it goes to the first purchase alone.
		if (!UnityEngine.PlayerPrefs.HasKey("FirstFantasyCoins120"))
		{
			UnityEngine.PlayerPrefs.SetInt("SuperHeroChip", UnityEngine.PlayerPrefs.GetInt("SuperHeroChip") + 10);
			UnityEngine.PlayerPrefs.SetInt("FirstFantasyCoins120", 1);
		}
		UnityEngine.PlayerPrefs.SetInt("SpentRMB", UnityEngine.PlayerPrefs.GetInt("SpentRMB") + 29);
		UnityEngine.PlayerPrefs.SetInt("FantasyCoins", UnityEngine.PlayerPrefs.GetInt("FantasyCoins") + 120);
		// Refresh goes to LuckySpin found by path under UI Root/Camera, and OpFreeGoPopUp goes to
		// whatever GameObject.Find("LuckySpin") returns.
		UnityEngine.GameObject.Find("UI Root").transform.FindChild("Camera").FindChild("LuckySpin")
			.SendMessage("Refresh");
		UnityEngine.GameObject.Find("LuckySpin").SendMessage("OpFreeGoPopUp");
	}
	
	public virtual void OnBillingFail()
	{
		UnityEngine.Debug.Log(" Fail to Pay !");
		// Serves as the failure callback for each DirectPay above and closes RareBoxPanel whatever
		// item was being bought.
		UnityEngine.GameObject.Find("RareBoxPanel").SendMessage("CloseWindow");
		// Lobby input is turned back on only in Scene_Lobby.
		if (UnityEngine.Application.loadedLevelName == "Scene_Lobby")
		{
			SetManagerLobbyUI(true);
		}
	}
	
	public virtual void Main()
	{
	}
	
}
