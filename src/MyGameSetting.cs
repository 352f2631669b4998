using System.Collections.Generic;
using UnityEngine;

public class MyGameSetting : MonoBehaviour
{
	public static string[] LANGPATHS = new string[4]
	{
		"En/",
		"zh_TW/",
		"zh_CN/",
		"Ja/"
	};

	public static string LanPath = "En/";

	public static int LanguageLenth = 4;

	public static int Language_Type;

	public static bool bIap = false;

	public static string ver;

	public static string iapLastName = string.Empty;

	public static string iapKey = string.Empty;

	public static string[] iapName;

	public static int Ad_Type;

	public static int Ad_Int;

	public static string Ad_String;

	public static int OfferWall_Type;

	public static int OfferWall_Int;

	public static int ConsumeBasePoint;

	public static string OfferWall_String;

	public static int Read_Type;

	public static void Init()
	{
		string[] array = TxtReader.Read("GameSetting/", "MyGameSetting", "\n", TxtReader.ReaderType.inResource);
		// An empty file returns early and leaves every setting at its default.
		if (array.Length <= 0)
		{
			return;
		}
		// 0 means pick from the system language; otherwise a 1-based index into LANGPATHS.
		Language_Type = int.Parse(array[1]);
		if (Language_Type == 0)
		{
			string systemLanguage = LocalizationPlugin.GetSystemLanguage();
			string text = systemLanguage;
			if (text != null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(3);
				dictionary.Add("zh-Hant", 0);
				dictionary.Add("zh-Hans", 1);
				dictionary.Add("ja", 2);
				Dictionary<string, int> dictionary2 = dictionary;
				int value;
				if (dictionary2.TryGetValue(text, out value))
				{
					// zh-Hant maps to 2 (zh_TW/), zh-Hans to 3, ja to 4; anything else falls back
					// to 1 (En/).
					switch (value)
					{
					case 0:
						Language_Type = 2;
						break;
					case 1:
						Language_Type = 3;
						break;
					case 2:
						Language_Type = 4;
						break;
					default:
						Language_Type = 1;
						break;
					}
				}
				else
				{
					Language_Type = 1;
				}
			}
			else
			{
				Language_Type = 1;
			}
		}
		LanPath = LANGPATHS[Language_Type - 1];
		// Each language block is ad, offer wall, IAP flag rows. Example: Language_Type 2 gives
		// rows 5, 6 and 7.
		int num = (Language_Type - 1) * 3 + 2;
		bIap = ((int.Parse(array[num + 2]) == 1) ? true : false);
		string[] array2 = array[num].Split(',');
		string[] array3 = array[num + 1].Split(',');
		Ad_Type = int.Parse(array2[0]);
		// Ad_String and Ad_Int keep earlier values when Ad_Type is 0 or less.
		if (Ad_Type > 0)
		{
			Ad_String = array2[1];
			Ad_Int = int.Parse(array2[2]);
		}
		OfferWall_Type = int.Parse(array3[0]);
		ConsumeBasePoint = int.Parse(array3[1]);
		switch (OfferWall_Type)
		{
		case 1:
			OfferWall_String = array3[2];
			OfferWall_Int = int.Parse(array3[3]);
			break;
		case 2:
			OfferWall_String = array3[2];
			break;
		}
		// Shared rows follow all four blocks: 2 + 4*3 = 14 holds IAP data, 15 the read type, 16
		// the version.
		num = 2 + LANGPATHS.Length * 3;
		string[] array4 = array[num++].Split(',');
		iapKey = array4[0];
		iapLastName = array4[1];
		string[] array5 = array4[2].Split(';');
		// The last ';' piece is dropped, so "a;b;" yields two names.
		iapName = new string[array5.Length - 1];
		for (int i = 0; i < iapName.Length; i++)
		{
			iapName[i] = iapLastName + "." + array5[i];
		}
		Read_Type = int.Parse(array[num++]);
		ver = array[num++];
		PlayerPrefs.SetString("NowGmaeVersion", ver);
	}

	private void Awake()
	{
		Init();
		GameSaveLoad.Load();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
