using System;
using Array = UnityScript.Lang.Array;

// The lobby's item screen: the captions of the store items.
[Serializable]
public class LobbyItem : LobbyBase
{
	public override void Init(MyTouchRect[] touchRect, Array[] list_info_tex, Array[] list_info_plist)
	{
		base.Init(touchRect, list_info_tex, list_info_plist);
		keyState = (int)EM_LobbyState.item;
		list_caption = ManagerLobby.list_storecaption;
	}
}
