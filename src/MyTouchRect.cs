using UnityEngine;
using System;

// One touch button's rect on the screen (Unity pixels, origin bottom-left) and whether it is switched on.
[Serializable]
public class MyTouchRect
{
	public Rect rect;
	// Where the touch file put the rect; ButtonTouch.RectReset shifts from here.
	public Rect rect_base;
	public bool enabled;

	public static MyTouchRect[] ConvertRect(Rect[] rects)
	{
		MyTouchRect[] touchRect = new MyTouchRect[rects.Length];
		for (int i = 0; i < rects.Length; i++)
		{
			touchRect[i] = new MyTouchRect();
			touchRect[i].rect = touchRect[i].rect_base = rects[i];
		}
		return touchRect;
	}
}
