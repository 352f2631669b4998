/*
 * Sets the one credit text's lower-right anchor, position and font size for each device type.
 * iPhone, iPhone4 and Android320x480 use 960x640 converted by iPhoneConver, at size 20 on iPhone4
 * and 16 otherwise. iPhone5, iPad and Android480x800 use their own pixel size at size 20. Other
 * types keep Init_Text's values.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[Serializable]
public class DDMenuCredit : BaseDeviceDifference
{
	public virtual void Init()
	{
		Init_Text(1);
		anchor_text[0] = TextAnchor.LowerRight;
		DEVICETYPE deviceType = MyDevice.Type;
		if (deviceType == DEVICETYPE.iPhone || deviceType == DEVICETYPE.iPhone4 || deviceType == DEVICETYPE.Android320x480)
		{
			pos_text[0] = iPhoneConver.CGM2TextPos(new Vector2(960f, 640f));
			fontinfo_text[0].size = deviceType == DEVICETYPE.iPhone4 ? 20 : 16;
			return;
		}
		if (deviceType == DEVICETYPE.iPhone5)
		{
			pos_text[0] = new Vector2(1136f, 640f);
			fontinfo_text[0].size = 20;
		}
		else if (deviceType == DEVICETYPE.iPad)
		{
			pos_text[0] = new Vector2(1024f, 768f);
			fontinfo_text[0].size = 20;
		}
		else if (deviceType == DEVICETYPE.Android480x800)
		{
			pos_text[0] = new Vector2(800f, 480f);
			fontinfo_text[0].size = 20;
		}
	}
}
