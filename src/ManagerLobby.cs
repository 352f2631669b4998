/*
 * Runs the lobby as a state machine over seven screens in SelectUI, indexed by EM_LobbyState.
 * Awake fills five static caption lists. Start builds the background, 50 text objects and every
 * screen, then checks in the screen named by firstState. Each Update asks the current screen for
 * the next state and swaps screens through CheckOut and CheckIn; onGoToIap's bIap flag forces the
 * iap screen instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ManagerLobby : MonoBehaviour
{
	/// <summary>
	/// These lists are static, so the captions outlive the scene; ReadCaption fills each list only
	/// while it is empty, and later lobby loads reuse it.
	/// </summary>
	[NonSerialized]
	public static List<CAPTIONDETAIL> list_rolecaption = new List<CAPTIONDETAIL>();
	[NonSerialized]
	public static List<CAPTIONDETAIL> list_storecaption = new List<CAPTIONDETAIL>();
	[NonSerialized]
	public static List<CAPTIONDETAIL> list_weaponcaption = new List<CAPTIONDETAIL>();
	[NonSerialized]
	public static List<CAPTIONDETAIL> list_mapcaption = new List<CAPTIONDETAIL>();
	[NonSerialized]
	public static List<CAPTIONDETAIL> list_upgradecaption = new List<CAPTIONDETAIL>();
	private EM_LobbyState State;
	/// <summary>
	/// This is the screen Start checks in. MenuBegin sets it to iap before loading the lobby, and
	/// OnDestroy puts it back to role.
	/// </summary>
	[NonSerialized]
	public static EM_LobbyState firstState = EM_LobbyState.role;
	/// <summary>
	/// Holds one screen per EM_LobbyState, indexed by its int value; the size of 7 covers the seven
	/// states assigned in Start.
	/// </summary>
	private BaseUIClass[] SelectUI;
	private GM2GUITouchAI bg_sprite;
	/// <summary>
	/// Set by onGoToIap and cleared by the next Update that gets past the isCanDo check, which then
	/// switches to the iap screen.
	/// </summary>
	[NonSerialized]
	public static bool bIap;
	[NonSerialized]
	public static ManagerLobby self;
	// False while an NGUI window is open over the lobby: the screens take no input.
	public bool isCanDo = true;

	public ManagerLobby() : base()
	{
		State = EM_LobbyState.role;
		SelectUI = new BaseUIClass[7];
	}

	/// <summary>
	/// Wraps each CAPTIONINFO id and text in a CAPTIONDETAIL, in read order. A non-empty list is
	/// left untouched, so a second Awake does not duplicate entries.
	/// </summary>
	public virtual void ReadCaption(string file_path, List<CAPTIONDETAIL> list_caption)
	{
		if (list_caption.Count == 0)
		{
			List<CAPTIONINFO> list = new List<CAPTIONINFO>();
			CAPTIONINFO.Read(file_path, list);
			int i = 0;
			while (i < list.Count)
			{
				CAPTIONDETAIL item = new CAPTIONDETAIL();
				item.Init(list[i].id, list[i].text);
				list_caption.Add(item);
				i++;
			}
		}
	}

	public virtual void Awake()
	{
		self = this;
		ReadCaption("GameText/" + Global.LocalPath + "RoleCaption", list_rolecaption);
		ReadCaption("GameText/" + Global.LocalPath + "StoreCaption", list_storecaption);
		ReadCaption("GameText/" + Global.LocalPath + "WeaponCaption", list_weaponcaption);
		ReadCaption("GameText/" + Global.LocalPath + "MapCaption", list_mapcaption);
		ReadCaption("GameText/" + Global.LocalPath + "RoleUpCaption", list_upgradecaption);
	}

	public virtual void Start()
	{
		Material material = ImageLoad.self.Create_Material();
		material.mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/", "bg01");
		// The rect is centred on half the texture size using integer division: a 1025x768 texture
		// gives centre (512, 384) and size 1025x768.
		Rect rect_pos = new Rect(material.mainTexture.width / 2, material.mainTexture.height / 2, material.mainTexture.width, material.mainTexture.height);
		GUIMgrInfo mgrInfo = ImageLoad.self.Create_SpriteList("bg", GUIManager.Layers.bg, rect_pos, true, material);
		bg_sprite = mgrInfo.list_sprite[mgrInfo.list_sprite.Count - 1];
		for (int j = 0; j < 50; j++)
		{
			ManagerText.self.CreateTextObj(ImageLoad.self.GUIObj, 12, j);
		}
		SelectUI[(int)EM_LobbyState.role] = new LobbyRole();
		SelectUI[(int)EM_LobbyState.role].Init(null, null, null);
		SelectUI[(int)EM_LobbyState.item] = new LobbyItem();
		SelectUI[(int)EM_LobbyState.item].Init(null, null, null);
		SelectUI[(int)EM_LobbyState.weapon] = new LobbyWeapon();
		SelectUI[(int)EM_LobbyState.weapon].Init(null, null, null);
		SelectUI[(int)EM_LobbyState.map] = new LobbyMap();
		SelectUI[(int)EM_LobbyState.map].Init(null, null, null);
		SelectUI[(int)EM_LobbyState.iap] = new LobbyIap();
		SelectUI[(int)EM_LobbyState.iap].Init(null, null, null);
		SelectUI[(int)EM_LobbyState.score] = new LobbyScore();
		SelectUI[(int)EM_LobbyState.score].Init(null, null, null);
		SelectUI[(int)EM_LobbyState.up] = new LobbyUp();
		SelectUI[(int)EM_LobbyState.up].Init(null, null, null);
		SelectUI[(int)firstState].CheckIn();
		State = firstState;
		SoundPlay.Self.PlayMusic();
	}

	public virtual void Update()
	{
		if (!isCanDo)
		{
			return;
		}
		int next;
		if (bIap)
		{
			bIap = false;
			next = (int)EM_LobbyState.iap;
		}
		else
		{
			next = SelectUI[(int)State].CheckButton();
		}
		// When Check_State returns false, the old screen checks out before the new one checks in,
		// so the two are never active together.
		if (!SelectUI[(int)State].Check_State(next))
		{
			SelectUI[(int)State].CheckOut();
			State = (EM_LobbyState)next;
			SelectUI[(int)State].CheckIn();
		}
	}

	public virtual void OnDestroy()
	{
		firstState = EM_LobbyState.role;
	}

	public virtual void OnApplicationPause(bool pause)
	{
		// Acts on resume only: Android480x800 gets its 800x480 fullscreen mode back, then the
		// current screen is told about the resume.
		if (!pause)
		{
			if (MyDevice.Type == DEVICETYPE.Android480x800)
			{
				Screen.SetResolution(800, 480, true);
			}
			SelectUI[(int)State].OnApplicationPause(pause);
		}
	}

	/// <summary>
	/// Acts only for index 0. iPhone, iPhone4 and iPhone5 get one store page and iPad another;
	/// other device types leave url null, so nothing opens.
	/// </summary>
	public static void onLite(int index)
	{
		if (index == 0)
		{
			string url = null;
			DEVICETYPE deviceType = MyDevice.Type;
			if (deviceType == DEVICETYPE.iPhone || deviceType == DEVICETYPE.iPhone4 || deviceType == DEVICETYPE.iPhone5)
			{
				url = "https://itunes.apple.com/app/id541044144?mt=8";
			}
			else if (deviceType == DEVICETYPE.iPad)
			{
				url = "https://itunes.apple.com/app/id569775187?mt=8";
			}
			if (url != null && url.Length > 1)
			{
				Application.OpenURL(url);
			}
		}
	}

	/// <summary>
	/// Only raises bIap for index 0; the screen change itself happens in Update.
	/// </summary>
	public static void onGoToIap(int index)
	{
		if (index == 0)
		{
			bIap = true;
		}
	}
}
