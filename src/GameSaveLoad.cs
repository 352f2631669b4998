using UnityEngine;

// Writes the game's saved values to PlayerPrefs under their SAVEDATATAG names; Load reads them all back at launch.
public class GameSaveLoad
{
	public static void SaveGold()
	{
		PlayerPrefs.SetInt(SAVEDATATAG.PUBLIC_GAMEGOLD.ToString(), SAVEDATA.data.gold);
		PlayerPrefs.SetInt(SAVEDATATAG.PUBLIC_IAPGOLD.ToString(), SAVEDATA.data.gold_iap);
	}

	public static void SaveKill()
	{
		PlayerPrefs.SetInt(SAVEDATATAG.PUBLIC_IAPKILL.ToString(), SAVEDATA.data.kill_iap);
	}

	// "type:count" pairs joined by ','.
	public static void SaveOwnItem()
	{
		string pairs = string.Empty;
		foreach (System.Collections.Generic.KeyValuePair<int, int> item in SAVEDATA.data.item_own)
		{
			pairs += ((pairs.Length > 0) ? "," : string.Empty) + item.Key + ":" + item.Value;
		}
		PlayerPrefs.SetString(SAVEDATATAG.ITEM_OWN.ToString(), pairs);
	}

	public static void SaveActiveCode()
	{
		PlayerPrefs.SetString(SAVEDATATAG.ACTIVECODE.ToString(), ConfigActiveCode.GetCode());
	}

	public static void SaveVol_Music()
	{
		PlayerPrefs.SetFloat(SAVEDATATAG.MUSICVOL.ToString(), SoundManager.vol_music);
	}

	public static void SaveVol_Sound()
	{
		PlayerPrefs.SetFloat(SAVEDATATAG.SOUNDVOL.ToString(), SoundManager.vol_sound);
	}

	// The gift is got: callers save before and after granting it, before Global.isGetBeginnerGift is set.
	public static void SaveGetBeginnerGift()
	{
		PlayerPrefs.SetInt(SAVEDATATAG.GETBEGINNERGIFT.ToString(), 1);
	}

	// Every saved value back into play; a value never saved gets its starting value.
	public static void Load()
	{
		SAVEDATA data = new SAVEDATA();
		data.gold = PlayerPrefs.GetInt(SAVEDATATAG.PUBLIC_GAMEGOLD.ToString());
		data.gold_iap = PlayerPrefs.GetInt(SAVEDATATAG.PUBLIC_IAPGOLD.ToString());
		data.kill_iap = PlayerPrefs.GetInt(SAVEDATATAG.PUBLIC_IAPKILL.ToString());
		data.mobileStar = PlayerPrefs.GetInt(SAVEDATATAG.PUBLIC_MOBILESTAR.ToString());
		string[] items = PlayerPrefs.GetString(SAVEDATATAG.ITEM_OWN.ToString()).Split(',');
		for (int i = 0; i < items.Length; i++)
		{
			string[] pair = items[i].Split(':');
			if (pair.Length == 2)
			{
				data.item_own[int.Parse(pair[0])] = int.Parse(pair[1]);
			}
		}
		SAVEDATA.data = data;
		ConfigActiveCode.SetCode(PlayerPrefs.GetString(SAVEDATATAG.ACTIVECODE.ToString()));
		SoundManager.vol_music = PlayerPrefs.GetFloat(SAVEDATATAG.MUSICVOL.ToString(), 1f);
		SoundManager.vol_sound = PlayerPrefs.GetFloat(SAVEDATATAG.SOUNDVOL.ToString(), 1f);
		Global.isGetBeginnerGift = PlayerPrefs.GetInt(SAVEDATATAG.GETBEGINNERGIFT.ToString()) == 1;
		Global.buyPackTime = PlayerPrefs.GetString(SAVEDATATAG.BUYPACKTIME.ToString());
	}
}
