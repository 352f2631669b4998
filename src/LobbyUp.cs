using System;
using Array = UnityScript.Lang.Array;

// The lobby's up screen: the captions of the role upgrades.
[Serializable]
public class LobbyUp : LobbyBase
{
	public override void Init(MyTouchRect[] touchRect, Array[] list_info_tex, Array[] list_info_plist)
	{
		base.Init(touchRect, list_info_tex, list_info_plist);
		keyState = (int)EM_LobbyState.up;
		list_caption = ManagerLobby.list_upgradecaption;
	}
}
