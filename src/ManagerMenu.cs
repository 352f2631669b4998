/*
 * Runs the main menu scene as a state machine over four screens indexed by EM_MenuState. Start
 * loads the menu00 atlas data and 14 touch rects shared by every screen, then checks in the begin
 * screen. It also starts music at the saved volume and, unless GetProvider returns 1, opens a gift
 * panel. Update swaps screens through CheckOut and CheckIn as the lobby does, but has no input
 * guard.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class ManagerMenu : MonoBehaviour
{
	public List<GM2GUITouchAI>[] SpriteAI;
	public Array[] info_tex;
	public Array[] info_plist;
	public string[] name_tex;
	public string[] name_plist;
	public MyTouchRect[] myTouchRect;
	private EM_MenuState State;
	private BaseUIClass[] SelectUI;
	private ManagerText mgr_text;
	private bool isAndroidCheck;

	public ManagerMenu() : base()
	{
		State = EM_MenuState.begin;
		SelectUI = new BaseUIClass[4];
		mgr_text = new ManagerText();
		name_tex = new string[1] { "menu00" };
		name_plist = new string[1] { "menu00" };
	}

	public virtual void Awake()
	{
		// The seed mixes time since launch with the current second: 3.7 s and second 42 give
		// (int)45.7 = 45.
		UnityEngine.Random.seed = (int)(Time.realtimeSinceStartup + DateTime.Now.Second);
		Application.targetFrameRate = 60;
	}

	public virtual void Start()
	{
		ManagerText.self.CreateTextObj(ImageLoad.self.GUIObj, 12, 0);
		info_tex = new Array[1];
		info_plist = new Array[1];
		for (int i = 0; i < 1; i++)
		{
			info_tex[i] = new Array();
			info_plist[i] = new Array();
		}
		ImageLoad.self.Read_tex("menu00", info_tex[0]);
		ImageLoad.self.Read_plist("menu00", info_plist[0]);
		// All four screens share these 14 rects, so MenuBegin's button indices 0 to 13 refer to
		// this file's entries after conversion.
		Rect[] rects = new Rect[14];
		ReadFile.ReadTouchInfoFile(MyDevice.DevicePath + "TexFile/menu", rects);
		rects = iPhoneConver.CGM2RectArray(rects);
		MyTouchRect[] touchRect = MyTouchRect.ConvertRect(rects);
		SelectUI[(int)EM_MenuState.begin] = new MenuBegin();
		SelectUI[(int)EM_MenuState.begin].Init(touchRect, info_tex, info_plist);
		SelectUI[(int)EM_MenuState.begin].CheckIn();
		SelectUI[(int)EM_MenuState.credits] = new MenuCredit();
		SelectUI[(int)EM_MenuState.credits].Init(touchRect, info_tex, info_plist);
		SelectUI[(int)EM_MenuState.option] = new MenuOption();
		SelectUI[(int)EM_MenuState.option].Init(touchRect, info_tex, info_plist);
		SelectUI[(int)EM_MenuState.help] = new MenuHelp();
		SelectUI[(int)EM_MenuState.help].Init(touchRect, info_tex, info_plist);
		// The volume is set before PlayMusic so the track starts at the saved level.
		SoundPlay.Self.Set_MusicVol(SoundManager.vol_music);
		SoundPlay.Self.PlayMusic();
		// The NGUI settings' sliders start at the saved volumes ("music|sound").
		GameObject.Find("UI Root").SendMessage("loadVolToGo", SoundManager.vol_music + "|" + SoundManager.vol_sound);
		// With provider 1, MenuBegin shows button 13 for the gift instead. Otherwise the pack
		// opens when it can be bought, or else the beginner gift if it has not been received.
		if (MMEgamePlugin.GetProvider() != 1)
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
	}

	public virtual void Update()
	{
		int next = SelectUI[(int)State].CheckButton();
		if (!SelectUI[(int)State].Check_State(next))
		{
			SelectUI[(int)State].CheckOut();
			State = (EM_MenuState)next;
			SelectUI[(int)State].CheckIn();
		}
	}

	public virtual void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			if (MyDevice.Type == DEVICETYPE.Android480x800)
			{
				Screen.SetResolution(800, 480, true);
			}
		}
	}
}
