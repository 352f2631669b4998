/*
 * A modal panel offering a beginner gift pack, built like an image with two touch rects from
 * "TexFile/gift". Awake registers the instance as self, initializes it and closes it, so a scene
 * copy stays hidden until ShowPanel; otherwise ShowPanel creates one. Rect 0 closes the panel;
 * rect 1 starts a direct payment for the "GiftBeginner" commodity. Success grants the rewards from
 * ConfigActiveCode, saves gold, items and the gift flag, and shows a popup whose button loads the
 * lobby; failure turns the buttons back on.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class PanelGiftBeginner : MonoBehaviour
{
	public Material mat;

	public GM2GUITouchAI sprite;

	public ButtonTouch buttonTouch;

	private Rect[] before_rect;

	private bool isTouchDown;

	private bool initialComplete;

	[NonSerialized]
	public static PanelGiftBeginner self;

	public PanelGiftBeginner()
	{
		buttonTouch = new ButtonTouch();
	}

	public virtual bool Initial()
	{
		if (ImageLoad.self != null)
		{
			mat = ImageLoad.self.Create_Material();
			string textureName = "gift01a";
			// Provider 1 selects the "gift01b" texture instead of "gift01a".
			if (MMEgamePlugin.GetProvider() == 1)
			{
				textureName = "gift01b";
			}
			mat.mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/" + Global.LocalPath, textureName);
			Rect rect = new Rect(Screen.width / 2, Screen.height / 2, mat.mainTexture.width, mat.mainTexture.height);
			GUIMgrInfo mgrInfo = ImageLoad.self.Create_SpriteList("GiftBeginner", GUIManager.Layers.character_shadow, rect, true, mat);
			sprite = mgrInfo.list_sprite[mgrInfo.list_sprite.Count - 1];
			before_rect = new Rect[2];
			// Uses the same touch file path as PanelActiveCode.
			ReadFile.ReadTouchInfoFile(MyDevice.DevicePath + "TexFile/gift", before_rect);
			Rect[] rects = (Rect[])before_rect.Clone();
			iPhoneConver.CGM2RectArray(rects);
			buttonTouch.touchRect = MyTouchRect.ConvertRect(rects);
			buttonTouch.ignoreLock = true;
			initialComplete = true;
			return true;
		}
		return false;
	}

	public virtual void Show()
	{
		if (!initialComplete)
		{
			Initial();
		}
		if (!initialComplete)
		{
			Debug.Log("* Can't show gift beginner panel, because initial fail");
			return;
		}
		sprite.SetVisible(true);
		buttonTouch.SwitchAll(true);
		ButtonTouch.lockTouch = true;
		enabled = true;
	}

	public virtual void Close()
	{
		sprite.SetVisible(false);
		buttonTouch.SwitchAll(false);
		ButtonTouch.lockTouch = false;
		enabled = false;
	}

	public virtual void Awake()
	{
		// Placed in the scene, the panel is the one SendToJavaScript reaches, hidden until ShowPanel.
		self = this;
		if (!Initial())
		{
			enabled = false;
		}
		else
		{
			// Close hides the sprite, releases lockTouch and disables Update until Show is called.
			Close();
		}
	}

	public virtual void Update()
	{
		buttonTouch.Check();
		if (buttonTouch.touchState == TOUCHSTATE.down)
		{
			int index = buttonTouch.touchIndex;
			if (index == 0)
			{
				SoundPlay.Self.PlaySound("button");
			}
			else if (index == 1)
			{
				SoundPlay.Self.PlaySound("button");
			}
			isTouchDown = true;
		}
		else if (buttonTouch.touchState == TOUCHSTATE.sameup)
		{
			if (!isTouchDown)
			{
				return;
			}
			int index = buttonTouch.touchIndex;
			if (index == 0)
			{
				Close();
			}
			else if (index == 1)
			{
				OnBuyBeginnerToGo();
			}
			isTouchDown = false;
		}
		else if (buttonTouch.touchState == TOUCHSTATE.anotherup)
		{
		}
	}

	// The buy button's purchase, also sent by the NGUI beginner window (GiftPackMag "Beginner").
	public virtual void OnBuyBeginnerToGo()
	{
		// Buttons are switched off while payment is pending, so no touches register until
		// OnBillingSuccess or OnBillingFail runs.
		buttonTouch.SwitchAll(false);
		object obj = ChinaMobileTool.tableCommodity["GiftBeginner"];
		// The commodity code is coerced to a string for DirectPay, which is handed both result
		// callbacks.
		ChinaMobileTool.self.DirectPay((string)RuntimeServices.Coerce(obj, typeof(string)), "pack", OnBillingSuccess, OnBillingFail);
	}

	public virtual void OnBillingSuccess(string flag)
	{
		GameSaveLoad.SaveGetBeginnerGift();
		ActiveRewardInfo[] rewardInfo = ConfigActiveCode.GetRewardInfo();
		for (int i = 0; i < rewardInfo.Length; i++)
		{
			// Type 0 adds gold; any other type is bought as an item with the given count and 0 as
			// the third argument.
			if (rewardInfo[i].type == 0)
			{
				SAVEDATA.data.AddGold(rewardInfo[i].count);
			}
			else
			{
				SAVEDATA.data.BuyItem(rewardInfo[i].type, rewardInfo[i].count, 0);
			}
		}
		// Items and gold are saved after the whole reward loop, so every reward is written
		// together.
		GameSaveLoad.SaveOwnItem();
		GameSaveLoad.SaveGold();
		GameSaveLoad.SaveGetBeginnerGift();
		Global.isGetBeginnerGift = true;
		// The PlayerPrefs key records the purchase alongside the save data.
		PlayerPrefs.SetInt("isBuyBeginnerPack", 1);
		MyPopPanel.CreatePanel(string.Empty, MyTips.GetTip(44), new string[1]
		{
			MyTips.GetTip(42)
		}, OnGoLobby);
	}

	public virtual void OnBillingFail()
	{
		// Re-enables the buttons switched off in OnBillingFail's caller OnBuyBeginnerToGo.
		buttonTouch.SwitchAll(true);
		// The NGUI beginner window gets its buy button back.
		if (GiftPackMag.Instance != null)
		{
			GiftPackMag.Instance.checkUI();
		}
	}

	public virtual void OnGoLobby(int index)
	{
		// The popup's button index is ignored; any button closes the panel and loads the lobby.
		Close();
		Application.LoadLevel("Scene_Lobby");
	}

	public static void ShowPanel()
	{
		// A scene copy set self in Awake and is reused here; a new GameObject is made only when
		// none exists.
		if (self == null)
		{
			GameObject gameObject = new GameObject("PanelGiftBeginner");
			self = (PanelGiftBeginner)gameObject.AddComponent(typeof(PanelGiftBeginner));
		}
		self.Show();
	}
}
