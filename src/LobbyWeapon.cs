using System;
using Array = UnityScript.Lang.Array;

// The lobby's weapon screen: the captions of the weapons.
[Serializable]
public class LobbyWeapon : LobbyBase
{
	public override void Init(MyTouchRect[] touchRect, Array[] list_info_tex, Array[] list_info_plist)
	{
		base.Init(touchRect, list_info_tex, list_info_plist);
		keyState = (int)EM_LobbyState.weapon;
		list_caption = ManagerLobby.list_weaponcaption;
	}
}
