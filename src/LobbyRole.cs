using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;

// The lobby's role screen: one role's caption at a time (prev, next) with its awakenings; ok selects it, saved as
// "SelectHeroID", and the NGUI awaken button shows for the selected role while the screen is open.
[Serializable]
public class LobbyRole : LobbyBase
{
	[NonSerialized]
	public static LobbyRole self;
	private int index;

	public override void Init(MyTouchRect[] touchRect, Array[] list_info_tex, Array[] list_info_plist)
	{
		base.Init(touchRect, list_info_tex, list_info_plist);
		keyState = (int)EM_LobbyState.role;
		self = this;
	}

	public override void Show(bool visible)
	{
		ShowButton(7, visible);
		ShowButton(8, visible);
		ShowButton(9, visible);
		if (!visible)
		{
			UIManager.Instance.ShowAwakenButton(false);
		}
		else if (PlayerPrefs.HasKey("SelectHeroID"))
		{
			SelectRole(-100);
		}
		else
		{
			ShowRole();
		}
	}

	public override void OnButton(int button)
	{
		int count = ManagerLobby.list_rolecaption.Count;
		if (button == 9)
		{
			SelectRole(ManagerLobby.list_rolecaption[index].id);
		}
		else
		{
			index = (index + ((button == 7) ? (count - 1) : 1)) % count;
			ShowRole();
		}
	}

	// id -100: the role already selected, shown again (after an awakening).
	public virtual void SelectRole(int id)
	{
		if (id != -100)
		{
			PlayerPrefs.SetInt("SelectHeroID", id);
		}
		id = PlayerPrefs.GetInt("SelectHeroID");
		index = ManagerLobby.list_rolecaption.FindIndex(c => c.id == id);
		ShowRole();
		UIManager.Instance.ShowAwakenButton(true);
	}

	// Name (with "+N" awakenings) and description; ok is greyed on the selected role.
	private void ShowRole()
	{
		CAPTIONDETAIL role = ManagerLobby.list_rolecaption[index];
		int awaken = PlayerPrefs.GetInt("awaken" + role.id);
		ClearText();
		Text(role.text[0] + ((awaken > 0) ? (" +" + awaken) : string.Empty));
		for (int i = 1; i < role.text.Length; i++)
		{
			Text(role.text[i]);
		}
		list_sprite[9].SetColor((PlayerPrefs.HasKey("SelectHeroID") && role.id == PlayerPrefs.GetInt("SelectHeroID")) ? Color.gray : Color.white);
	}
}
