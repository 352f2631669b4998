/*
 * A credits screen plugged into the menu state flow through BaseUIClass overrides. Init stores
 * touch rects and atlas info and reserves three material slots (0 background, 1 menu00 atlas, 2
 * credits image). CheckIn resolves or creates the "bg", "credits" and "menu00" sprite lists, so it
 * must run before Show, ShowBase or CheckButton touch any sprite. CheckButton is polled and
 * returns the state to move to: it stays on credits until button 4 is released on itself or back
 * is pressed. Any other touch swaps between the credits image (state 0) and a block of menu00
 * sprites (state 1). CheckOut hides everything, clears all three textures and unloads resources.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class MenuCredit : BaseUIClass
{
	/// <summary>
	/// max is the count of text slots, so CheckIn's loop binds only slot 0 (version).
	/// </summary>
	[Serializable]
	public enum EM_TEXT
	{
		version,
		max
	}

	public List<GM2GUITouchAI> list_sprite_menu00;

	public GM2GUITouchAI bg_sprite;

	private GM2GUITouchAI spriteCredits;

	/// <summary>
	/// True while state 0 (the credits image) is the visible one; ChangeCredit reads it to know
	/// which state to hide.
	/// </summary>
	private bool isCredit;

	private DDMenuCredit dd_credit;

	public MenuCredit()
	{
		this.isCredit = true;
		this.dd_credit = new DDMenuCredit();
	}

	public override void Init(MyTouchRect[] touchRect, UnityScript.Lang.Array[] list_info_tex, UnityScript.Lang.Array[] list_info_plist)
	{
		buttonTouch.touchRect = touchRect;
		this.list_info_plist = list_info_plist;
		this.list_info_tex = list_info_tex;
		keyState = (int)EM_MenuState.credits;
		mat = new Material[3];
		dd_credit.Init();
	}

	public override void CheckIn()
	{
		for (int i = 0; i < (int)EM_TEXT.max; i++)
		{
			// The loop runs once because EM_TEXT.max is 1, handing text object 0 to dd_credit.
			GUITextObj tObj = ManagerText.self.GetTextObj(i);
			dd_credit.Set_TextInfo(i, tObj);
		}
		ManagerText.self.SetText((int)EM_TEXT.version, "Ver. " + MyGameSetting.ver);
		GUIMgrInfo mgrInfo = ImageLoad.self.Get_Mgrinfo("bg");
		// A null result means no screen has built the "bg" list yet, so the material and sprite
		// are created here; otherwise the existing list is reused.
		if (mgrInfo == null)
		{
			mat[0] = ImageLoad.self.Create_Material();
			mat[0].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/", "bg00");
			// For a 960x640 texture this gives (480, 320, 960, 640): half the texture size as
			// position, full size as width and height.
			Rect rect = new Rect(mat[0].mainTexture.width / 2, mat[0].mainTexture.height / 2, mat[0].mainTexture.width, mat[0].mainTexture.height);
			mgrInfo = ImageLoad.self.Create_SpriteList("bg", GUIManager.Layers.bg_back, rect, false, mat[0]);
			// The newly created sprite is the last entry of the list.
			bg_sprite = mgrInfo.list_sprite[mgrInfo.list_sprite.Count - 1];
		}
		else
		{
			mat[0] = mgrInfo.guimgr.material;
			// The texture is assigned again on reuse because CheckOut sets every mainTexture to
			// null.
			mat[0].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/", "bg00");
			if (bg_sprite == null)
			{
				bg_sprite = mgrInfo.list_sprite[mgrInfo.list_sprite.Count - 1];
			}
		}
		mgrInfo = ImageLoad.self.Get_Mgrinfo("credits");
		if (mgrInfo == null)
		{
			mat[2] = ImageLoad.self.Create_Material();
			mat[2].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/", "credits");
			// Unlike the background, the credits image is placed at half the screen size.
			Rect creditsRect = new Rect(Screen.width / 2, Screen.height / 2, mat[2].mainTexture.width, mat[2].mainTexture.height);
			mgrInfo = ImageLoad.self.Create_SpriteList("credits", GUIManager.Layers.bg, creditsRect, false, mat[2]);
			spriteCredits = mgrInfo.list_sprite[mgrInfo.list_sprite.Count - 1];
		}
		else
		{
			mat[2] = mgrInfo.guimgr.material;
			mat[2].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/", "credits");
			if (spriteCredits == null)
			{
				spriteCredits = mgrInfo.list_sprite[mgrInfo.list_sprite.Count - 1];
			}
		}
		mgrInfo = ImageLoad.self.Get_Mgrinfo("menu00");
		if (mgrInfo == null)
		{
			mat[1] = ImageLoad.self.Create_Material();
			mat[1].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/" + Global.LocalPath, "menu00");
			mgrInfo = ImageLoad.self.Create_SpriteList("menu00", list_info_tex[0], list_info_plist[0], GUIManager.Layers.character_shadow, mat[1]);
			list_sprite_menu00 = mgrInfo.list_sprite;
		}
		else
		{
			list_sprite_menu00 = mgrInfo.list_sprite;
			mat[1] = mgrInfo.guimgr.material;
			mat[1].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/" + Global.LocalPath, "menu00");
		}
		// Only state 0 is shown on entry, so isCredit is set to match, even if an earlier visit left it false.
		isCredit = true;
		Show(0, true);
		ShowBase(true);
		// The shared background sprite is tinted gray for this screen.
		bg_sprite.SetColor(Color.gray);
		buttonTouch.Switch(4, true);
	}

	public override void CheckOut()
	{
		Show(0, false);
		Show(1, false);
		ShowBase(false);
		ManagerText.self.SetEnable((int)EM_TEXT.version, false);
		buttonTouch.Switch(4, false);
		// Each of the three slots must hold a material here, which CheckIn guarantees.
		for (int i = 0; i < mat.Length; i++)
		{
			mat[i].mainTexture = null;
		}
		ImageLoad.self.UnLoadRes();
	}

	public override int CheckButton()
	{
		// Returning keyState unchanged keeps the menu on this screen.
		EM_MenuState nextState = (EM_MenuState)keyState;
		buttonTouch.Check();
		if (buttonTouch.touchState == TOUCHSTATE.down)
		{
			// Button 4 only enlarges its sprite (menu00 index 5) to 1.2 on press; leaving happens
			// on release.
			if (buttonTouch.touchIndex == 4)
			{
				list_sprite_menu00[5].SetSize(1.2f, 1.2f);
				SoundPlay.Self.PlaySound("button");
			}
			else
			{
				// Every press that is not on button 4 toggles the credits view.
				ChangeCredit();
			}
		}
		else if (buttonTouch.touchState == TOUCHSTATE.sameup)
		{
			// Release on the same button: restore size and go back to begin.
			if (buttonTouch.touchIndex == 4)
			{
				list_sprite_menu00[5].SetSize(1f, 1f);
				nextState = EM_MenuState.begin;
			}
		}
		else if (buttonTouch.touchState == TOUCHSTATE.anotherup)
		{
			// Released off the button: restore size without leaving.
			if (buttonTouch.touchIndex == 4)
			{
				list_sprite_menu00[5].SetSize(1f, 1f);
			}
		}
		// The back check runs last, so it wins over any result above.
		if (buttonTouch.Check_ButtonBack())
		{
			nextState = EM_MenuState.begin;
		}
		return (int)nextState;
	}

	public virtual void ChangeCredit()
	{
		// The old state is hidden before isCredit flips, then the new state is shown.
		Show(isCredit ? 0 : 1, false);
		isCredit = !isCredit;
		Show(isCredit ? 0 : 1, true);
	}

	/// <summary>
	/// State 0 toggles the credits sprite; state 1 toggles menu00 sprites 15 and 16 to 32, 18 in
	/// all; any other value does nothing.
	/// </summary>
	public virtual void Show(int state, bool visible)
	{
		switch (state)
		{
		case 0:
			spriteCredits.SetVisible(visible);
			break;
		case 1:
		{
			list_sprite_menu00[15].SetVisible(visible);
			for (int i = 16; i <= 32; i++)
			{
				list_sprite_menu00[i].SetVisible(visible);
			}
			break;
		}
		}
	}

	public virtual void ShowBase(bool visible)
	{
		// Sprite 5 is the button-4 graphic that CheckButton scales.
		list_sprite_menu00[5].SetVisible(visible);
		bg_sprite.SetVisible(visible);
	}
}
