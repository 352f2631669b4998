using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Help screen: one tutorial image, closed by any completed tap or the back key.
/// </summary>
[Serializable]
public class MenuHelp : BaseUIClass
{
	public List<GM2GUITouchAI> list_sprite_menu00;

	private GM2GUITouchAI spriteHelp;

	public override void Init(MyTouchRect[] touchRect, UnityScript.Lang.Array[] list_info_tex, UnityScript.Lang.Array[] list_info_plist)
	{
		buttonTouch.touchRect = touchRect;
		this.list_info_plist = list_info_plist;
		this.list_info_tex = list_info_tex;
		// keyState 3 marks this screen as still open in CheckButton.
		keyState = 3;
		// Slot 0 tutorial image, slot 1 menu00 atlas.
		mat = new Material[2];
	}

	public override void CheckIn()
	{
		GUIMgrInfo gUIMgrInfo = ImageLoad.self.Get_Mgrinfo("tutorials");
		if (RuntimeServices.EqualityOperator(gUIMgrInfo, null))
		{
			mat[0] = ImageLoad.self.Create_Material();
			// The tutorial texture comes from the language path, unlike the shared common
			// background.
			mat[0].mainTexture = ImageLoad.self.Get_Texture(RuntimeServices.op_Addition(RuntimeServices.op_Addition(MyDevice.DevicePath, "UITexture/"), Global.LocalPath), "tutorials");
			Rect rect = new Rect((float)(mat[0].mainTexture.width / 2), (float)(mat[0].mainTexture.height / 2), (float)mat[0].mainTexture.width, (float)mat[0].mainTexture.height);
			gUIMgrInfo = ImageLoad.self.Create_SpriteList("tutorials", GUIManager.Layers.bg_back, rect, false, mat[0]);
			spriteHelp = gUIMgrInfo.list_sprite[gUIMgrInfo.list_sprite.Count - 1];
		}
		else
		{
			mat[0] = gUIMgrInfo.guimgr.material;
			mat[0].mainTexture = ImageLoad.self.Get_Texture(RuntimeServices.op_Addition(RuntimeServices.op_Addition(MyDevice.DevicePath, "UITexture/"), Global.LocalPath), "tutorials");
			if (spriteHelp == null)
			{
				spriteHelp = gUIMgrInfo.list_sprite[gUIMgrInfo.list_sprite.Count - 1];
			}
		}
		gUIMgrInfo = ImageLoad.self.Get_Mgrinfo("menu00");
		if (RuntimeServices.EqualityOperator(gUIMgrInfo, null))
		{
			mat[1] = ImageLoad.self.Create_Material();
			mat[1].mainTexture = ImageLoad.self.Get_Texture(RuntimeServices.op_Addition(RuntimeServices.op_Addition(MyDevice.DevicePath, "UITexture/"), Global.LocalPath), "menu00");
			gUIMgrInfo = ImageLoad.self.Create_SpriteList("menu00", list_info_tex[0], list_info_plist[0], GUIManager.Layers.character_shadow, mat[1]);
			list_sprite_menu00 = gUIMgrInfo.list_sprite;
		}
		else
		{
			list_sprite_menu00 = gUIMgrInfo.list_sprite;
			mat[1] = gUIMgrInfo.guimgr.material;
			mat[1].mainTexture = ImageLoad.self.Get_Texture(RuntimeServices.op_Addition(RuntimeServices.op_Addition(MyDevice.DevicePath, "UITexture/"), Global.LocalPath), "menu00");
		}
		Show(true);
	}

	public override void CheckOut()
	{
		Show(false);
		// Button 4 is switched off here even though CheckIn never switches it on.
		buttonTouch.Switch(4, false);
		for (int i = 0; i < mat.Length; i++)
		{
			mat[i].mainTexture = null;
		}
		ImageLoad.self.UnLoadRes();
	}

	public override int CheckButton()
	{
		EM_MenuState num = (EM_MenuState)keyState;
		buttonTouch.Check();
		if (buttonTouch.touchState == TOUCHSTATE.down)
		{
			int index = buttonTouch.touchIndex;
			if (index == 4)
			{
				list_sprite_menu00[5].SetSize(1.2f, 1.2f);
				SoundPlay.Self.PlaySound("button");
			}
		}
		else if (buttonTouch.touchState == TOUCHSTATE.sameup)
		{
			int index2 = buttonTouch.touchIndex;
			if (index2 == 4)
			{
				list_sprite_menu00[5].SetSize(1f, 1f);
				num = EM_MenuState.begin;
			}
			else
			{
				// A release anywhere closes help, not only on button 4.
				num = EM_MenuState.begin;
			}
		}
		else if (buttonTouch.touchState == TOUCHSTATE.anotherup)
		{
			int index3 = buttonTouch.touchIndex;
			if (index3 == 4)
			{
				list_sprite_menu00[5].SetSize(1f, 1f);
			}
		}
		if (buttonTouch.Check_ButtonBack())
		{
			num = EM_MenuState.begin;
		}
		return (int)num;
	}

	public virtual void Show(bool visible)
	{
		spriteHelp.SetVisible(visible);
	}
}
