using UnityEngine;

// The device the game runs on, told by its screen, and the Resources folder of that device's art and layout files.
public class MyDevice
{
	public static DEVICETYPE Type
	{
		get
		{
			int w = Mathf.Max(Screen.width, Screen.height);
			if (w >= 1136) return DEVICETYPE.iPhone5;
			if (w >= 1024) return DEVICETYPE.iPad;
			if (w >= 960) return DEVICETYPE.iPhone4;
			if (w >= 800) return DEVICETYPE.Android480x800;
			return Application.platform == RuntimePlatform.Android ? DEVICETYPE.Android320x480 : DEVICETYPE.iPhone;
		}
	}

	// "Android480x800/": prefixed to the resource paths (TexFile/..., UITexture/...).
	public static string DevicePath { get { return Type + "/"; } }
}
