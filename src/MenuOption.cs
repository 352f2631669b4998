/*
 * An options screen with two volume sliders over the menu00 atlas. Touch rect 5 and sprite 9 form
 * the music knob; rect 6 and sprite 10 form the sound knob. Both share one track from x_min to
 * x_max, measured once from rect 5's starting x, and volume is the knob's position along it (0 to
 * 1). Dragging moves rect and sprite by the same shift and writes the volume straight to
 * SoundManager and SoundPlay. Volumes are saved on CheckOut and whenever Set_SaveOption receives a
 * "music|sound" string; the static self lets other code reach the instance Init last ran on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MenuOption : BaseUIClass
{
	public List<GM2GUITouchAI> list_sprite;

	public GM2GUITouchAI bg_sprite;

	/// <summary>
	/// x_min and x_max bound both knobs, in screen pixels.
	/// </summary>
	private int x_min;

	private int x_max;

	/// <summary>
	/// Stays true until the first CheckIn places the knobs; later visits keep the positions the
	/// rects and sprites already have.
	/// </summary>
	private bool bfirst;

	[NonSerialized]
	public static MenuOption self;

	public MenuOption()
	{
		bfirst = true;
	}

	public override void Init(MyTouchRect[] touchRect, UnityScript.Lang.Array[] list_info_tex, UnityScript.Lang.Array[] list_info_plist)
	{
		buttonTouch.touchRect = touchRect;
		this.list_info_plist = list_info_plist;
		this.list_info_tex = list_info_tex;
		keyState = (int)EM_MenuState.option;
		mat = new Material[2];
		self = this;
	}

	public override void CheckIn()
	{
		GUIMgrInfo mgrInfo = ImageLoad.self.Get_Mgrinfo("bg");
		if (mgrInfo == null)
		{
			mat[0] = ImageLoad.self.Create_Material();
			mat[0].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/", "bg00");
			Rect rect = new Rect(mat[0].mainTexture.width / 2, mat[0].mainTexture.height / 2, mat[0].mainTexture.width, mat[0].mainTexture.height);
			mgrInfo = ImageLoad.self.Create_SpriteList("bg", GUIManager.Layers.bg_back, rect, false, mat[0]);
			bg_sprite = mgrInfo.list_sprite[mgrInfo.list_sprite.Count - 1];
		}
		else
		{
			mat[0] = mgrInfo.guimgr.material;
			mat[0].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/", "bg00");
			if (bg_sprite == null)
			{
				bg_sprite = mgrInfo.list_sprite[mgrInfo.list_sprite.Count - 1];
			}
		}
		mgrInfo = ImageLoad.self.Get_Mgrinfo("menu00");
		if (mgrInfo == null)
		{
			mat[1] = ImageLoad.self.Create_Material();
			mat[1].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/" + Global.LocalPath, "menu00");
			mgrInfo = ImageLoad.self.Create_SpriteList("menu00", list_info_tex[0], list_info_plist[0], GUIManager.Layers.character_shadow, mat[1]);
			list_sprite = mgrInfo.list_sprite;
		}
		else
		{
			list_sprite = mgrInfo.list_sprite;
			mat[1] = mgrInfo.guimgr.material;
			mat[1].mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/" + Global.LocalPath, "menu00");
		}
		Show(true);
		// Rects 4, 5 and 6 are the back button and the two knobs.
		buttonTouch.Switch(4, true);
		buttonTouch.Switch(5, true);
		buttonTouch.Switch(6, true);
		bg_sprite.SetColor(Color.gray);
		// Placement runs only once because Set_vol_pos moves the sprite relative to where it is; a
		// second run would shift it again.
		if (bfirst)
		{
			Init_Range();
			Init_Sound();
			Init_Music();
			bfirst = false;
		}
	}

	public override void CheckOut()
	{
		Show(false);
		bg_sprite.SetVisible(false);
		buttonTouch.Switch(4, false);
		buttonTouch.Switch(5, false);
		buttonTouch.Switch(6, false);
		// Only two materials exist, so both are cleared directly.
		mat[0].mainTexture = null;
		mat[1].mainTexture = null;
		// Volumes are saved before being sent to the NGUI root.
		SaveOption();
		// The NGUI settings' sliders follow the saved volumes.
		GameObject.Find("UI Root").SendMessage("loadVolToGo", SoundManager.vol_music + "|" + SoundManager.vol_sound);
		ImageLoad.self.UnLoadRes();
	}

	public override int CheckButton()
	{
		EM_MenuState nextState = (EM_MenuState)keyState;
		buttonTouch.Check();
		if (buttonTouch.touchState == TOUCHSTATE.down)
		{
			if (buttonTouch.touchIndex == 4)
			{
				list_sprite[5].SetSize(1.2f, 1.2f);
				SoundPlay.Self.PlaySound("button");
			}
		}
		else if (buttonTouch.touchState == TOUCHSTATE.sameup)
		{
			if (buttonTouch.touchIndex == 4)
			{
				list_sprite[5].SetSize(1f, 1f);
				nextState = EM_MenuState.begin;
			}
			else if (buttonTouch.touchIndex == 6)
			{
				SoundPlay.Self.PlaySound("button");
			}
		}
		else if (buttonTouch.touchState == TOUCHSTATE.anotherup)
		{
			if (buttonTouch.touchIndex == 4)
			{
				list_sprite[5].SetSize(1f, 1f);
			}
			else if (buttonTouch.touchIndex == 6)
			{
				SoundPlay.Self.PlaySound("button");
			}
		}
		else if (buttonTouch.touchState == TOUCHSTATE.move)
		{
			if (buttonTouch.touchIndex == 5)
			{
				// Check_Dis drops the whole step when it would leave the track: x_min 100, x_max
				// 416, knob at 410, drag +10 gives 420, so the shift is 0 and the knob stays at
				// 410.
				int shift = Check_Dis((int)buttonTouch.touchRect[5].rect.x, (int)buttonTouch.touchDis.x);
				buttonTouch.touchRect[5].rect.x += shift;
				// The sprite follows the rect by the same shift, then the volume is recomputed
				// from the rect's new x.
				Set_vol_pos(9, shift);
				Set_Music();
			}
			else if (buttonTouch.touchIndex == 6)
			{
				int shift = Check_Dis((int)buttonTouch.touchRect[6].rect.x, (int)buttonTouch.touchDis.x);
				buttonTouch.touchRect[6].rect.x += shift;
				Set_vol_pos(10, shift);
				Set_Sound();
			}
		}
		if (buttonTouch.Check_ButtonBack())
		{
			nextState = EM_MenuState.begin;
		}
		return (int)nextState;
	}

	public virtual void Show(bool visible)
	{
		// Sprites 7 to 10 and 5 are shown and hidden together with the background.
		list_sprite[7].SetVisible(visible);
		list_sprite[8].SetVisible(visible);
		list_sprite[9].SetVisible(visible);
		list_sprite[10].SetVisible(visible);
		list_sprite[5].SetVisible(visible);
		bg_sprite.SetVisible(visible);
	}

	/// <summary>
	/// x_max is x_min plus a track length in screen pixels for each device type.
	/// </summary>
	private void Init_Range()
	{
		// The track starts at the music knob's initial x, and the sound knob uses the same range.
		x_min = (int)buttonTouch.touchRect[5].rect.x;
		DEVICETYPE type = MyDevice.Type;
		if (type == DEVICETYPE.iPhone4 || type == DEVICETYPE.iPhone5)
		{
			x_max = x_min + 316;
		}
		else if (type == DEVICETYPE.iPhone || type == DEVICETYPE.Android320x480)
		{
			x_max = x_min + 158;
		}
		else if (type == DEVICETYPE.iPad)
		{
			x_max = x_min + 300;
		}
		else if (type == DEVICETYPE.Android480x800)
		{
			// For any other device type x_max is left unchanged.
			x_max = x_min + 236;
		}
	}

	private void Init_Sound()
	{
		// Volume 0.5 on a 316-pixel track gives a shift of 158; the cast truncates fractions.
		int shift = (int)(SoundManager.vol_sound * (x_max - x_min));
		// The rect is reset by the shift and the sprite moved by the same amount, so both start at
		// the stored volume.
		buttonTouch.RectReset(6, new Vector2(shift, 0f));
		Set_vol_pos(10, shift);
	}

	private void Init_Music()
	{
		int shift = (int)(SoundManager.vol_music * (x_max - x_min));
		buttonTouch.RectReset(5, new Vector2(shift, 0f));
		Set_vol_pos(9, shift);
	}

	/// <summary>
	/// Returns dis unchanged if rect_x + dis stays within [x_min, x_max], bounds included,
	/// otherwise 0.
	/// </summary>
	private int Check_Dis(int rect_x, int dis)
	{
		int newX = rect_x + dis;
		if (newX < x_min || newX > x_max)
		{
			dis = 0;
		}
		return dis;
	}

	private float GetVol(int xpos)
	{
		// Inverse of Init_Sound/Init_Music: x_min+158 on a 316 track gives 0.5.
		return (float)(xpos - x_min) / (x_max - x_min);
	}

	private void Set_Music()
	{
		// Music volume follows rect 5's x.
		SoundManager.vol_music = GetVol((int)buttonTouch.touchRect[5].rect.x);
		SoundPlay.Self.Set_MusicVol(SoundManager.vol_music);
	}

	private void Set_Sound()
	{
		// Sound volume follows rect 6's x.
		SoundManager.vol_sound = GetVol((int)buttonTouch.touchRect[6].rect.x);
		SoundPlay.Self.Set_SoundVol(SoundManager.vol_sound);
	}

	private void Set_vol_pos(int spriteIndex, int shift_x)
	{
		// The screen-pixel shift is converted into sprite coordinates before being added; only x
		// changes.
		Vector2 pos = list_sprite[spriteIndex].GetPos();
		pos.x += iPhoneConver.ScreenPosToGm2Pos(new Vector2(shift_x, 0f)).x;
		list_sprite[spriteIndex].SetPos(pos.x, pos.y);
	}

	// The NGUI settings' "music|sound": both volumes applied and saved.
	public virtual void Set_SaveOption(string volData)
	{
		// vol[0] is music and vol[1] is sound; a string without '|' throws on vol[1], and
		// float.Parse uses the current culture.
		string[] vol = volData.Split('|');
		SoundManager.vol_music = float.Parse(vol[0]);
		SoundManager.vol_sound = float.Parse(vol[1]);
		SoundPlay.Self.Set_MusicVol(SoundManager.vol_music);
		SoundPlay.Self.Set_SoundVol(SoundManager.vol_sound);
		// Knobs already placed move to the saved volumes; an unvisited screen places them on its first visit.
		if (!bfirst)
		{
			Move_Knob(5, 9, SoundManager.vol_music);
			Move_Knob(6, 10, SoundManager.vol_sound);
		}
		SaveOption();
	}

	private void Move_Knob(int rectIndex, int spriteIndex, float vol)
	{
		// Target x minus current x: x_min 100, range 316, vol 0.25 gives a target of 179, and a
		// knob at 258 moves by -79.
		int shift = x_min + (int)(vol * (x_max - x_min)) - (int)buttonTouch.touchRect[rectIndex].rect.x;
		buttonTouch.touchRect[rectIndex].rect.x += shift;
		Set_vol_pos(spriteIndex, shift);
	}

	private void SaveOption()
	{
		GameSaveLoad.SaveVol_Music();
		GameSaveLoad.SaveVol_Sound();
	}
}
