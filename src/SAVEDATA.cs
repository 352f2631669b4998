using System.Collections.Generic;

// The player's saved state in play: game gold, IAP gold (the coins the NGUI side shows), IAP kills, owned items
// (item type -> count), map stars and each role's star-plus maps. GameSaveLoad writes and reads it.
public class SAVEDATA
{
	public static SAVEDATA data = new SAVEDATA();

	public int gold;

	public int gold_iap;

	public int kill_iap;

	public int mobileStar;

	public Dictionary<int, int> item_own = new Dictionary<int, int>();

	public Dictionary<int, C_ROLESTARPLUS> roleStarPlus = new Dictionary<int, C_ROLESTARPLUS>();

	public void AddGold(int count)
	{
		gold += count;
	}

	public void AddIapGold(int count)
	{
		gold_iap += count;
	}

	public void BuyItem(int type, int count, int cost)
	{
		int own;
		item_own.TryGetValue(type, out own);
		item_own[type] = own + count;
		gold -= cost;
	}

	public static void AddIapKill(int count)
	{
		data.kill_iap += count;
	}

	public static C_ROLESTARPLUS GetRoleStarPlus(int roleID)
	{
		C_ROLESTARPLUS roleStarPlus;
		data.roleStarPlus.TryGetValue(roleID, out roleStarPlus);
		return roleStarPlus;
	}
}

// A role's extra stars: one for each map in list_map.
public class C_ROLESTARPLUS
{
	public List<int> list_map = new List<int>();
}
