/*
 * Loads per-language ad, offer-wall and purchase settings from a line-based text resource into
 * static fields, then records the game version in PlayerPrefs.
 */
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
		string[] rows = TxtReader.Read("GameSetting/", "MyGameSetting", "\n", TxtReader.ReaderType.inResource);
		// An empty file leaves every field at its default. Row 0 is never read.
		if (rows.Length <= 0)
		{
			return;
		}
		Language_Type = int.Parse(rows[1]);
		// A stored 0 means the language is chosen from the system language. Types 1 to 4 index
		// LANGPATHS after one is subtracted.
		if (Language_Type == 0)
		{
			switch (LocalizationPlugin.GetSystemLanguage())
			{
			case "zh-Hant":
				Language_Type = 2;
				break;
			case "zh-Hans":
				Language_Type = 3;
				break;
			case "ja":
				Language_Type = 4;
				break;
			default:
				Language_Type = 1;
				break;
			}
		}
		LanPath = LANGPATHS[Language_Type - 1];
		// Each language owns three rows, in this order: ad, offer wall, then purchase flag. For
		// type 3 the row is 8, so the rows used are 8, 9 and 10.
		int row = (Language_Type - 1) * 3 + 2;
		bIap = int.Parse(rows[row + 2]) == 1;
		string[] adFields = rows[row].Split(',');
		string[] offerWallFields = rows[row + 1].Split(',');
		Ad_Type = int.Parse(adFields[0]);
		if (Ad_Type > 0)
		{
			Ad_String = adFields[1];
			Ad_Int = int.Parse(adFields[2]);
		}
		OfferWall_Type = int.Parse(offerWallFields[0]);
		ConsumeBasePoint = int.Parse(offerWallFields[1]);
		switch (OfferWall_Type)
		{
		case 1:
			OfferWall_String = offerWallFields[2];
			OfferWall_Int = int.Parse(offerWallFields[3]);
			break;
		case 2:
			OfferWall_String = offerWallFields[2];
			break;
		}
		// Purchase data follows all the language blocks, at 2 + 4*3 = row 14. Read_Type is on row
		// 15 and the version on row 16.
		row = 2 + LANGPATHS.Length * 3;
		string[] array4 = rows[row++].Split(',');
		iapKey = array4[0];
		iapLastName = array4[1];
		string[] array5 = array4[2].Split(';');
		// The last semicolon-separated entry is dropped: "a;b;" with last name "x" gives the names
		// x.a and x.b.
		iapName = new string[array5.Length - 1];
		for (int i = 0; i < iapName.Length; i++)
		{
			iapName[i] = iapLastName + "." + array5[i];
		}
		Read_Type = int.Parse(rows[row++]);
		ver = rows[row++];
		PlayerPrefs.SetString("NowGmaeVersion", ver);
	}

	private void Awake()
	{
		// Init runs first, so these settings are set before GameSaveLoad.Load is called.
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
