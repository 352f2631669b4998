using System;
using Array = UnityScript.Lang.Array;

// The lobby's score screen: the saved gold and kills that the stages add up.
[Serializable]
public class LobbyScore : LobbyBase
{
	public override void Init(MyTouchRect[] touchRect, Array[] list_info_tex, Array[] list_info_plist)
	{
		base.Init(touchRect, list_info_tex, list_info_plist);
		keyState = (int)EM_LobbyState.score;
	}

	public override void Show(bool visible)
	{
		if (visible)
		{
			Text("Gold " + SAVEDATA.data.gold_iap);
			Text("Kills " + SAVEDATA.data.kill_iap);
		}
	}
}
