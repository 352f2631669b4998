/*
 * A help screen that shows a localized "tutorials" image and returns to the begin state on
 * release. Init reserves two material slots (0 tutorials, 1 menu00 atlas); CheckIn creates or
 * reuses both sprite lists, reloading textures that CheckOut cleared. The menu00 list is loaded so
 * CheckButton can scale sprite 5 for button 4, though only the tutorials sprite is shown. CheckOut
 * hides the image, switches off button 4, nulls both textures and unloads resources.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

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
		keyState = (int)EM_MenuState.help;
		mat = new Material[2];
	}

	public override void CheckIn()
	{
		GUIMgrInfo mgrInfo = ImageLoad.self.Get_Mgrinfo("tutorials");
		// A null result means the "tutorials" list does not exist yet; it is built on the back
		// layer at the texture's own size.
		if (mgrInfo == null)
		{
			mat[0] = ImageLoad.self.Create_Material();
			mat[0].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/" + Global.LocalPath, "tutorials");
			Rect rect = new Rect(mat[0].mainTexture.width / 2, mat[0].mainTexture.height / 2, mat[0].mainTexture.width, mat[0].mainTexture.height);
			mgrInfo = ImageLoad.self.Create_SpriteList("tutorials", GUIManager.Layers.bg_back, rect, false, mat[0]);
			spriteHelp = mgrInfo.list_sprite[mgrInfo.list_sprite.Count - 1];
		}
		else
		{
			mat[0] = mgrInfo.guimgr.material;
			// On reuse only the texture is reloaded; the sprite is taken from the list once and
			// kept.
			mat[0].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/" + Global.LocalPath, "tutorials");
			if (spriteHelp == null)
			{
				spriteHelp = mgrInfo.list_sprite[mgrInfo.list_sprite.Count - 1];
			}
		}
		mgrInfo = ImageLoad.self.Get_Mgrinfo("menu00");
		if (mgrInfo == null)
		{
			mat[1] = ImageLoad.self.Create_Material();
			mat[1].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/" + Global.LocalPath, "menu00");
			// The first entries of list_info_tex and list_info_plist describe the menu00 atlas.
			mgrInfo = ImageLoad.self.Create_SpriteList("menu00", list_info_tex[0], list_info_plist[0], GUIManager.Layers.character_shadow, mat[1]);
			list_sprite_menu00 = mgrInfo.list_sprite;
		}
		else
		{
			list_sprite_menu00 = mgrInfo.list_sprite;
			mat[1] = mgrInfo.guimgr.material;
			mat[1].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/" + Global.LocalPath, "menu00");
		}
		// Only the tutorials image is made visible.
		Show(true);
	}

	public override void CheckOut()
	{
		Show(false);
		buttonTouch.Switch(4, false);
		for (int i = 0; i < mat.Length; i++)
		{
			// Both slots are filled by CheckIn, so neither is null here.
			mat[i].mainTexture = null;
		}
		ImageLoad.self.UnLoadRes();
	}

	public override int CheckButton()
	{
		// Returning keyState unchanged keeps the help screen open.
		EM_MenuState num = (EM_MenuState)keyState;
		buttonTouch.Check();
		if (buttonTouch.touchState == TOUCHSTATE.down)
		{
			if (buttonTouch.touchIndex == 4)
			{
				list_sprite_menu00[5].SetSize(1.2f, 1.2f);
				SoundPlay.Self.PlaySound("button");
			}
		}
		else if (buttonTouch.touchState == TOUCHSTATE.sameup)
		{
			if (buttonTouch.touchIndex == 4)
			{
				list_sprite_menu00[5].SetSize(1f, 1f);
				num = EM_MenuState.begin;
			}
			else
			{
				num = EM_MenuState.begin;
			}
		}
		else if (buttonTouch.touchState == TOUCHSTATE.anotherup)
		{
			// Released off button 4: its sprite returns to size 1 and the screen stays.
			if (buttonTouch.touchIndex == 4)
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
