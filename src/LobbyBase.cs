using UnityEngine;
using System;
using System.Collections.Generic;
using Array = UnityScript.Lang.Array;

// Base of the seven GM2 lobby screens: the lobby's touch file (0-6 the tabs, in EM_LobbyState order; 7 prev, 8 next,
// 9 ok, 10 level), the lobby00 sprites at the same indexes (11 the lock), and the screen's caption texts.
[Serializable]
public class LobbyBase : BaseUIClass
{
	public List<GM2GUITouchAI> list_sprite;
	// The caption list a screen shows whole (weapon, item, up); the others show their own.
	public List<CAPTIONDETAIL> list_caption;
	private int textCount;

	public override void Init(MyTouchRect[] touchRect, Array[] list_info_tex, Array[] list_info_plist)
	{
		Rect[] rects = new Rect[11];
		ReadFile.ReadTouchInfoFile(MyDevice.DevicePath + "TexFile/lobby", rects);
		buttonTouch.touchRect = MyTouchRect.ConvertRect(iPhoneConver.CGM2RectArray(rects));
		mat = new Material[1];
	}

	public override void CheckIn()
	{
		GUIMgrInfo mgrInfo = ImageLoad.self.Get_Mgrinfo("lobby00");
		if (mgrInfo == null)
		{
			Array tex = new Array();
			Array plist = new Array();
			ImageLoad.self.Read_tex("lobby00", tex);
			ImageLoad.self.Read_plist("lobby00", plist);
			mgrInfo = ImageLoad.self.Create_SpriteList("lobby00", tex, plist, GUIManager.Layers.menu, ImageLoad.self.Create_Material());
		}
		mat[0] = mgrInfo.guimgr.material;
		mat[0].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/" + Global.LocalPath, "lobby00");
		list_sprite = mgrInfo.list_sprite;
		for (int i = 0; i < 7; i++)
		{
			ShowButton(i, true);
			list_sprite[i].SetColor((i == keyState) ? Color.white : Color.gray);
		}
		Show(true);
	}

	public override void CheckOut()
	{
		Show(false);
		buttonTouch.SwitchAll(false);
		for (int i = 0; i < list_sprite.Count; i++)
		{
			list_sprite[i].SetVisible(false);
		}
		ClearText();
		mat[0].mainTexture = null;
		ImageLoad.self.UnLoadRes();
	}

	// A tab released over itself goes to its screen; the screen's own buttons go to OnButton.
	public override int CheckButton()
	{
		int result = keyState;
		buttonTouch.Check();
		int index = buttonTouch.touchIndex;
		if (index < 0)
		{
			return result;
		}
		if (buttonTouch.touchState == TOUCHSTATE.down)
		{
			list_sprite[index].SetSize(1.2f, 1.2f);
			SoundPlay.Self.PlaySound("button");
		}
		else if (buttonTouch.touchState == TOUCHSTATE.sameup || buttonTouch.touchState == TOUCHSTATE.anotherup)
		{
			list_sprite[index].SetSize(1f, 1f);
			if (buttonTouch.touchState == TOUCHSTATE.sameup)
			{
				if (index < 7)
				{
					result = index;
				}
				else
				{
					OnButton(index);
				}
			}
		}
		return result;
	}

	public virtual void Show(bool visible)
	{
		if (visible && list_caption != null)
		{
			for (int i = 0; i < list_caption.Count; i++)
			{
				Text(string.Join(" - ", list_caption[i].text));
			}
		}
	}

	public virtual void OnButton(int index)
	{
	}

	public void ShowButton(int index, bool visible)
	{
		list_sprite[index].SetVisible(visible);
		buttonTouch.Switch(index, visible);
	}

	// The next text down the screen's column.
	public void Text(string text)
	{
		ManagerText.self.GetTextObj(textCount).pos = iPhoneConver.CGM2TextPos(new Vector2(60f, 90f + 30f * textCount));
		ManagerText.self.SetText(textCount, text);
		textCount++;
	}

	public void ClearText()
	{
		for (int i = 0; i < textCount; i++)
		{
			ManagerText.self.SetEnable(i, false);
		}
		textCount = 0;
	}
}
