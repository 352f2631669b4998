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
			pos_text[0] = iPhoneConver.CGM2TextPos(new Vector2((float)960, (float)640));
			fontinfo_text[0].size = ((!(MyDevice.Type == DEVICETYPE.iPhone4)) ? 16 : 20);
			return;
		}
		if (deviceType == DEVICETYPE.iPhone5)
		{
			pos_text[0] = new Vector2((float)1136, (float)640);
			fontinfo_text[0].size = 20;
		}
		else if (deviceType == DEVICETYPE.iPad)
		{
			pos_text[0] = new Vector2((float)1024, (float)768);
			fontinfo_text[0].size = 20;
		}
		else if (deviceType == DEVICETYPE.Android480x800)
		{
			pos_text[0] = new Vector2((float)800, (float)480);
			fontinfo_text[0].size = 20;
		}
	}
}
