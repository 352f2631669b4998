using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;

// The lobby's map screen: one map's caption at a time (prev, next), the level to play (level button, 0-2) and a lock
// on maps not yet unlocked (the first is open). Ok starts Scene_Stage on an open map, or offers a locked one in the
// NGUI map window (MapWindowController on "MapPanel"), whose purchase comes back as unLockMap and its closing as CancelUnlock.
[Serializable]
public class LobbyMap : LobbyBase
{
	[NonSerialized]
	public static LobbyMap self;
	// What the started stage plays: the map's place in the caption list, and the level.
	[NonSerialized]
	public static int stage;
	[NonSerialized]
	public static int level;
	private int index;
	// The map waiting in the unlock window (0: none).
	private int unlockID;

	public override void Init(MyTouchRect[] touchRect, Array[] list_info_tex, Array[] list_info_plist)
	{
		base.Init(touchRect, list_info_tex, list_info_plist);
		keyState = (int)EM_LobbyState.map;
		self = this;
	}

	public override void Show(bool visible)
	{
		for (int i = 7; i <= 10; i++)
		{
			ShowButton(i, visible);
		}
		if (visible)
		{
			ShowMap();
		}
	}

	public override void OnButton(int button)
	{
		int count = ManagerLobby.list_mapcaption.Count;
		if (button == 9)
		{
			if (IsUnlocked(index))
			{
				stage = index;
				Application.LoadLevel("Scene_Stage");
			}
			else
			{
				unlockID = ManagerLobby.list_mapcaption[index].id;
				GameObject.Find("MapPanel").GetComponent<MapWindowController>().unlockMapToGo(unlockID);
			}
			return;
		}
		if (button == 10)
		{
			level = (level + 1) % 3;
		}
		else
		{
			index = (index + ((button == 7) ? (count - 1) : 1)) % count;
		}
		ShowMap();
	}

	public virtual void unLockMap()
	{
		PlayerPrefs.SetInt("UnlockMap" + unlockID, 1);
		ShowMap();
	}

	public virtual void CancelUnlock()
	{
		unlockID = 0;
	}

	private bool IsUnlocked(int i)
	{
		return i == 0 || PlayerPrefs.GetInt("UnlockMap" + ManagerLobby.list_mapcaption[i].id) == 1;
	}

	private void ShowMap()
	{
		ClearText();
		CAPTIONDETAIL map = ManagerLobby.list_mapcaption[index];
		for (int i = 0; i < map.text.Length; i++)
		{
			Text(map.text[i]);
		}
		Text("Lv." + (level + 1));
		list_sprite[11].SetVisible(!IsUnlocked(index));
	}
}
