/*
 * Holds one shop entry's data and selection flag, which ShopItemManager fills and reads.
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour {
	
	public int    Id;
	public string ItemName;
	public string ItemPurchaseName;
	public string ItemSprite;
	public string ItemDec;
	public bool select = false;

	public TweenScale _TweenScale;

	GameObject OnClick()
	{
		return gameObject;
	}
}
