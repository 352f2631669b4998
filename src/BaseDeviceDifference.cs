using UnityEngine;
using System;

// What differs per device in a screen's texts: place, anchor and font size of each, applied to a GUITextObj.
[Serializable]
public class BaseDeviceDifference
{
	[Serializable]
	public struct FontInfo
	{
		public int size;
	}

	public Vector2[] pos_text;
	public TextAnchor[] anchor_text;
	public FontInfo[] fontinfo_text;

	public void Init_Text(int count)
	{
		pos_text = new Vector2[count];
		anchor_text = new TextAnchor[count];
		fontinfo_text = new FontInfo[count];
	}

	public void Set_TextInfo(int index, GUITextObj textObj)
	{
		textObj.pos = pos_text[index];
		textObj.anchor = anchor_text[index];
		textObj.fontSize = fontinfo_text[index].size;
	}
}
