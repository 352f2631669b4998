/*
 * Main menu's first screen. Init stores the shared touch rects and atlas data. CheckIn creates or
 * reuses the bg and menu00 sprite managers, restores their textures, and turns sprites and buttons
 * on by state; CheckOut hides them, clears the textures and unloads resources. CheckButton turns
 * each touch phase into size feedback, sounds, scene loads or a returned next state for
 * ManagerMenu. The static self lets GetActiveReward reach the live screen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class MenuBegin : BaseUIClass
{
	/// <summary>
	/// Sprites of the menu00 atlas, addressed by fixed position and paired with buttons: sprites 1,
	/// 2, 3 with buttons 0, 1, 2; 12 with 7; 33 with 9; 34 with 10; 0 with 11; 4 with 12; 35 with
	/// 13.
	/// </summary>
	public List<GM2GUITouchAI> list_sprite;
	public GM2GUITouchAI bg_sprite;
	/// <summary>
	/// Holds the last initialised instance. The static GetActiveReward closes the code button
	/// through it, so Init must have run first.
	/// </summary>
	[NonSerialized]
	public static MenuBegin self;

	public MenuBegin() : base()
	{
	}

	public override void Init(MyTouchRect[] touchRect, Array[] list_info_tex, Array[] list_info_plist)
	{
		buttonTouch.touchRect = touchRect;
		this.list_info_plist = list_info_plist;
		this.list_info_tex = list_info_tex;
		keyState = (int)EM_MenuState.begin;
		mat = new Material[2];
		self = this;
	}

	public override void CheckIn()
	{
		GUIMgrInfo mgrInfo = ImageLoad.self.Get_Mgrinfo("bg");
		// The first CheckIn creates the bg manager and keeps its newest sprite. Later CheckIns
		// reuse its material and set the texture again, because CheckOut cleared it.
		if (mgrInfo == null)
		{
			mat[0] = ImageLoad.self.Create_Material();
			mat[0].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/", "bg00");
			Rect rect_pos = new Rect(mat[0].mainTexture.width / 2, mat[0].mainTexture.height / 2, mat[0].mainTexture.width, mat[0].mainTexture.height);
			mgrInfo = ImageLoad.self.Create_SpriteList("bg", GUIManager.Layers.bg, rect_pos, false, mat[0]);
			bg_sprite = mgrInfo.list_sprite[mgrInfo.list_sprite.Count - 1];
		}
		else
		{
			mat[0] = mgrInfo.guimgr.material;
			mat[0].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/", "bg00");
			bg_sprite.SetColor(Color.white);
		}
		mgrInfo = ImageLoad.self.Get_Mgrinfo("menu00");
		// The scale animations on sprites 0 and 35 are attached only when the menu00 manager is
		// created, not on each CheckIn.
		if (mgrInfo == null)
		{
			mat[1] = ImageLoad.self.Create_Material();
			mat[1].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/" + Global.LocalPath, "menu00");
			mgrInfo = ImageLoad.self.Create_SpriteList("menu00", list_info_tex[0], list_info_plist[0], GUIManager.Layers.menu, mat[1]);
			list_sprite = mgrInfo.list_sprite;
			Set_SpriteScaleAnimation(list_sprite[0]);
			Set_SpriteScaleAnimation(list_sprite[35]);
		}
		else
		{
			list_sprite = mgrInfo.list_sprite;
			mat[1] = mgrInfo.guimgr.material;
			mat[1].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/" + Global.LocalPath, "menu00");
		}
		Show(true);
		buttonTouch.Switch(0, true);
		buttonTouch.Switch(1, true);
		buttonTouch.Switch(2, true);
		list_sprite[33].SetVisible(true);
		buttonTouch.Switch(9, true);
		list_sprite[34].SetVisible(true);
		buttonTouch.Switch(10, true);
		list_sprite[0].SetVisible(true);
		buttonTouch.Switch(11, true);
		// The activation-code button stays available only until a code is stored;
		// CloseActiveCodeButton applies the same hidden state right after a success.
		if (!ConfigActiveCode.IsAlreadyGetReward())
		{
			list_sprite[4].SetVisible(true);
			buttonTouch.Switch(12, true);
		}
		else
		{
			list_sprite[4].SetVisible(false);
			buttonTouch.Switch(12, false);
		}
		// When GetProvider returns 1, button 13 opens the gift panel by hand; that is the case in
		// which ManagerMenu.Start skips opening it.
		if (MMEgamePlugin.GetProvider() == 1)
		{
			list_sprite[35].SetVisible(true);
			buttonTouch.Switch(13, true);
		}
		else
		{
			list_sprite[35].SetVisible(false);
			buttonTouch.Switch(13, false);
		}
	}

	public override void CheckOut()
	{
		Show(false);
		bg_sprite.SetVisible(false);
		buttonTouch.Switch(0, false);
		buttonTouch.Switch(1, false);
		buttonTouch.Switch(2, false);
		buttonTouch.Switch(7, false);
		list_sprite[33].SetVisible(false);
		list_sprite[34].SetVisible(false);
		list_sprite[0].SetVisible(false);
		list_sprite[4].SetVisible(false);
		list_sprite[35].SetVisible(false);
		// Textures are dropped before UnLoadRes, and CheckIn loads them again on return.
		mat[0].mainTexture = null;
		mat[1].mainTexture = null;
		ImageLoad.self.UnLoadRes();
	}

	/// <summary>
	/// Touch down enlarges the pressed sprite to 1.2 and mostly plays the button sound. A release
	/// on the same button (sameup) restores size 1 and acts; a release elsewhere (anotherup) only
	/// restores the size. For example, pressing and releasing button 1 returns option, so
	/// ManagerMenu switches screens.
	/// </summary>
	public override int CheckButton()
	{
		EM_MenuState result = (EM_MenuState)keyState;
		buttonTouch.Check();
		if (buttonTouch.touchState == TOUCHSTATE.down)
		{
			switch (buttonTouch.touchIndex)
			{
			case 0:
				list_sprite[1].SetSize(1.2f, 1.2f);
				SoundPlay.Self.PlaySound("button");
				break;
			case 1:
				list_sprite[2].SetSize(1.2f, 1.2f);
				SoundPlay.Self.PlaySound("button");
				break;
			case 2:
				list_sprite[3].SetSize(1.2f, 1.2f);
				SoundPlay.Self.PlaySound("button");
				break;
			// Button 7 scales sprite 12 but plays no sound and does nothing on release.
			case 7:
				list_sprite[12].SetSize(1.2f, 1.2f);
				break;
			case 9:
				list_sprite[33].SetSize(1.2f, 1.2f);
				SoundPlay.Self.PlaySound("button");
				break;
			case 10:
				list_sprite[34].SetSize(1.2f, 1.2f);
				SoundPlay.Self.PlaySound("button");
				break;
			case 11:
				SoundPlay.Self.PlaySound("button");
				break;
			case 12:
				list_sprite[4].SetSize(1.2f, 1.2f);
				SoundPlay.Self.PlaySound("button");
				break;
			case 13:
				list_sprite[35].SetSize(1.2f, 1.2f);
				// Sprite 35 is disabled while held and re-enabled on either kind of release.
				list_sprite[35].enabled = false;
				SoundPlay.Self.PlaySound("button");
				break;
			}
		}
		else if (buttonTouch.touchState == TOUCHSTATE.sameup)
		{
			switch (buttonTouch.touchIndex)
			{
			case 0:
				list_sprite[1].SetSize(1f, 1f);
				result = EM_MenuState.credits;
				break;
			case 1:
				list_sprite[2].SetSize(1f, 1f);
				result = EM_MenuState.option;
				break;
			case 2:
				list_sprite[3].SetSize(1f, 1f);
				// The result stays begin here, so ManagerMenu makes no screen switch while the
				// scene loads.
				Application.LoadLevel("Scene_Lobby");
				break;
			case 7:
				list_sprite[12].SetSize(1f, 1f);
				break;
			case 9:
				list_sprite[33].SetSize(1f, 1f);
				onQuitGame(0);
				break;
			case 10:
				list_sprite[34].SetSize(1f, 1f);
				result = EM_MenuState.help;
				break;
			case 11:
				// firstState is set before loading so that the lobby's Start opens the iap screen.
				ManagerLobby.firstState = EM_LobbyState.iap;
				Application.LoadLevel("Scene_Lobby");
				break;
			case 12:
				PanelActiveCode.ShowPanel();
				list_sprite[4].SetSize(1f, 1f);
				break;
			case 13:
				list_sprite[35].SetSize(1f, 1f);
				list_sprite[35].enabled = true;
				// Same gift choice as ManagerMenu.Start: the pack when it can be bought, or else
				// the beginner gift if it is still unclaimed.
				if (Global.showGiftPack && Global.CanBuyPack())
				{
					PanelGiftPack.ShowPanel();
				}
				else if (!Global.isGetBeginnerGift)
				{
					PanelGiftBeginner.ShowPanel();
				}
				break;
			}
		}
		else if (buttonTouch.touchState == TOUCHSTATE.anotherup)
		{
			switch (buttonTouch.touchIndex)
			{
			case 0:
				list_sprite[1].SetSize(1f, 1f);
				break;
			case 1:
				list_sprite[2].SetSize(1f, 1f);
				break;
			case 2:
				list_sprite[3].SetSize(1f, 1f);
				break;
			case 7:
				list_sprite[12].SetSize(1f, 1f);
				break;
			case 9:
				list_sprite[33].SetSize(1f, 1f);
				break;
			case 10:
				list_sprite[34].SetSize(1f, 1f);
				break;
			case 12:
				list_sprite[4].SetSize(1f, 1f);
				break;
			case 13:
				list_sprite[35].SetSize(1f, 1f);
				list_sprite[35].enabled = true;
				break;
			}
		}
		return (int)result;
	}

	/// <summary>
	/// Toggles the sprites that are always shown (1, 2, 3, 13) and the background; the conditional
	/// sprites are handled in CheckIn and CheckOut.
	/// </summary>
	public virtual void Show(bool visible)
	{
		list_sprite[1].SetVisible(visible);
		list_sprite[2].SetVisible(visible);
		list_sprite[3].SetVisible(visible);
		list_sprite[13].SetVisible(visible);
		bg_sprite.SetVisible(visible);
	}

	public virtual void onQuitGame(int button)
	{
		if (button == 0)
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// Builds eleven steps. First comes a 2 s enabled hold at scale 1 with key 0. Then come five
	/// disabled pairs: a 0.1 s grow from 1 to 1.2 (key 0) and a 0.2 s shrink back (key 1). The
	/// durations add up to 2 + 5 × 0.3 = 3.5 s.
	/// </summary>
	private void Set_SpriteScaleAnimation(GM2GUITouchAI sprite)
	{
		sprite.Reset_ScaleAnimation(true);
		GUIScaleSimple scaleSimple = new GUIScaleSimple();
		scaleSimple.Init(2f, new Vector2(1f, 1f), new Vector2(1f, 1f));
		scaleSimple.Set_Key(0);
		scaleSimple.Set_Enabled(true);
		sprite.Add_ScaleAnimation(scaleSimple);
		for (int i = 0; i < 5; i++)
		{
			scaleSimple = new GUIScaleSimple();
			scaleSimple.Init(0.1f, new Vector2(1f, 1f), new Vector2(1.2f, 1.2f));
			scaleSimple.Set_Key(0);
			scaleSimple.Set_Enabled(false);
			sprite.Add_ScaleAnimation(scaleSimple);
			scaleSimple = new GUIScaleSimple();
			scaleSimple.Init(0.2f, new Vector2(1.2f, 1.2f), new Vector2(1f, 1f));
			scaleSimple.Set_Key(1);
			scaleSimple.Set_Enabled(false);
			sprite.Add_ScaleAnimation(scaleSimple);
		}
	}

	/// <summary>
	/// Same eleven-step sequence as Set_SpriteScaleAnimation, always applied to sprite 0.
	/// </summary>
	private void Set_IapSpriteScale()
	{
		GM2GUITouchAI sprite = list_sprite[0];
		sprite.Reset_ScaleAnimation(true);
		GUIScaleSimple scaleSimple = new GUIScaleSimple();
		scaleSimple.Init(2f, new Vector2(1f, 1f), new Vector2(1f, 1f));
		scaleSimple.Set_Key(0);
		scaleSimple.Set_Enabled(true);
		sprite.Add_ScaleAnimation(scaleSimple);
		for (int i = 0; i < 5; i++)
		{
			scaleSimple = new GUIScaleSimple();
			scaleSimple.Init(0.1f, new Vector2(1f, 1f), new Vector2(1.2f, 1.2f));
			scaleSimple.Set_Key(0);
			scaleSimple.Set_Enabled(false);
			sprite.Add_ScaleAnimation(scaleSimple);
			scaleSimple = new GUIScaleSimple();
			scaleSimple.Init(0.2f, new Vector2(1.2f, 1.2f), new Vector2(1f, 1f));
			scaleSimple.Set_Key(1);
			scaleSimple.Set_Enabled(false);
			sprite.Add_ScaleAnimation(scaleSimple);
		}
	}

	// The NGUI main menu's Shop, Start, Exit and gift buttons (through SendToJavaScript): as buttons 11, 2, 9 and 13.
	public virtual void IapToGO()
	{
		ManagerLobby.firstState = EM_LobbyState.iap;
		Application.LoadLevel("Scene_Lobby");
	}

	public virtual void StartToGo()
	{
		Application.LoadLevel("Scene_Lobby");
	}

	public virtual void ExitToGo()
	{
		onQuitGame(0);
	}

	public virtual void giftPackToGO()
	{
		if (Global.showGiftPack && Global.CanBuyPack())
		{
			PanelGiftPack.ShowPanel();
		}
		else if (!Global.isGetBeginnerGift)
		{
			PanelGiftBeginner.ShowPanel();
		}
	}

	/// <summary>
	/// Hides sprite 4 and disables button 12, the same state CheckIn sets when a code is stored.
	/// </summary>
	public virtual void CloseActiveCodeButton()
	{
		list_sprite[4].SetVisible(false);
		buttonTouch.Switch(12, false);
	}

	/// <summary>
	/// Acts only for index 0. CheckCode fails for a bad code, and also whenever a code is already
	/// stored, which shows tip 41. On success, each type-0 reward adds gold and any other type goes
	/// to BuyItem with its count. Items, gold and the code are then saved, the button is closed,
	/// and tip 44 is shown with a tip 42 button.
	/// </summary>
	public static void GetActiveReward(int index, string code)
	{
		if (index == 0)
		{
			if (ConfigActiveCode.CheckCode(code))
			{
				ActiveRewardInfo[] rewardInfo = ConfigActiveCode.GetRewardInfo();
				for (int i = 0; i < rewardInfo.Length; i++)
				{
					if (rewardInfo[i].type == 0)
					{
						SAVEDATA.data.AddGold(rewardInfo[i].count);
					}
					else
					{
						SAVEDATA.data.BuyItem(rewardInfo[i].type, rewardInfo[i].count, 0);
					}
				}
				GameSaveLoad.SaveOwnItem();
				GameSaveLoad.SaveGold();
				GameSaveLoad.SaveActiveCode();
				self.CloseActiveCodeButton();
				string[] array = new string[1] { MyTips.GetTip(42) };
				AlertViewPlugin.showAlertView(string.Empty, MyTips.GetTip(44), array, null);
			}
			else
			{
				string[] array2 = new string[1] { MyTips.GetTip(42) };
				AlertViewPlugin.showAlertView(string.Empty, MyTips.GetTip(41), array2, null);
			}
		}
	}
}
