using System.Collections;
using UnityEngine;

/// <summary>
/// The game's billing front: every commodity name has its carrier pay code, paid through MMEgamePlugin.Pay;
/// the result calls the payer back, with the pay code on success.
/// </summary>
public class ChinaMobileTool
{
	public delegate void OnPaySuccess(string commodity);
	public delegate void OnPayFail();

	public static ChinaMobileTool self = new ChinaMobileTool();

	// Commodity name → pay code: the packs and boxes by name, the shop's coin packs by their ShopItemList
	// purchase name (the coin count).
	public static Hashtable tableCommodity = new Hashtable
	{
		{ "GiftBeginner", "001" }, { "RareBox", "002" }, { "GoldenBox", "003" }, { "HeroChip25", "004" },
		{ "SuperHeroChip25", "005" }, { "Item", "006" }, { "Summon", "007" }, { "Kevin", "008" }, { "Bob", "009" },
		{ "120", "010" }, { "6", "011" }, { "10", "012" }, { "15", "013" }, { "20", "014" }, { "30", "015" }, { "60", "016" }
	};

	public void DirectPay(string code, string name, OnPaySuccess onSuccess, OnPayFail onFail)
	{
		Debug.Log("DirectPay " + name + " : " + code);
		MMEgamePlugin.Pay(code, true, false, delegate(int state, string payName)
		{
			if (state == MMEgamePlugin.RESULT.SUCCESS) onSuccess(payName);
			else onFail();
		});
	}

	// Gold packs have no fail handler: a failed payment only leaves a log line.
	public static void BuyGold(string name, OnPaySuccess onSuccess)
	{
		self.DirectPay((string)tableCommodity[name], name, onSuccess, delegate { Debug.Log("BuyGold " + name + " not paid"); });
	}
}
