using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;

// The lobby's IAP screen: the NGUI shop (ShopItemManager on "ShopPanel"), open while the screen is. Buy pays for a
// ShopItemList entry (id|name|purchase name|description|sprite; the purchase name is its coin count) through
// ChinaMobileTool and, when paid, adds the coins, with the chips the 60 and 120 packs give on their first purchase.
[Serializable]
public class LobbyIap : LobbyBase
{
	[NonSerialized]
	public static LobbyIap self;
	// The shop item selected now.
	public GameObject selectItem;

	public override void Init(MyTouchRect[] touchRect, Array[] list_info_tex, Array[] list_info_plist)
	{
		base.Init(touchRect, list_info_tex, list_info_plist);
		keyState = (int)EM_LobbyState.iap;
		self = this;
	}

	public override void Show(bool visible)
	{
		ShopItemManager shop = GameObject.Find("ShopPanel").GetComponent<ShopItemManager>();
		if (visible && shop.Grid.childCount == 0)
		{
			shop.Init();
		}
		if (shop.ShopWindow.activeInHierarchy != visible)
		{
			shop.WindowCtr();
		}
	}

	public virtual void nowSelectItem(GameObject Item)
	{
		selectItem = Item;
	}

	public virtual void Buy(string flag)
	{
		Buy(int.Parse(flag));
	}

	public virtual void Buy(int flag)
	{
		TextAsset list = (TextAsset)Resources.Load((MMEgamePlugin.getSIMType() == 0) ? "ShopItemList" : "ShopItemList_lt", typeof(TextAsset));
		string[] records = list.text.Split(',');
		for (int i = 0; i < records.Length; i++)
		{
			string[] item = records[i].Split('|');
			if (int.Parse(item[0]) == flag)
			{
				ChinaMobileTool.BuyGold(item[2], delegate(string commodity)
				{
					Grant(item[1].Trim(), int.Parse(item[2]));
				});
			}
		}
	}

	private void Grant(string name, int coins)
	{
		PlayerPrefs.SetInt("FantasyCoins", PlayerPrefs.GetInt("FantasyCoins") + coins);
		if (name == "奇幻币60枚" && !PlayerPrefs.HasKey("FirstFantasyCoins60"))
		{
			PlayerPrefs.SetInt("HeroChip", PlayerPrefs.GetInt("HeroChip") + 10);
			PlayerPrefs.SetInt("FirstFantasyCoins60", 1);
		}
		else if (name == "奇幻币120枚" && !PlayerPrefs.HasKey("FirstFantasyCoins120"))
		{
			PlayerPrefs.SetInt("SuperHeroChip", PlayerPrefs.GetInt("SuperHeroChip") + 10);
			PlayerPrefs.SetInt("FirstFantasyCoins120", 1);
		}
		GameObject.Find("LobbyMenu").SendMessage((Application.loadedLevelName == "Scene_Stage") ? "SetStageFantasyCoins" : "SetFantasyCoins");
	}
}
