using UnityEngine;

// GM2 coordinates (pixels from the top-left; the iPhone family lays out in 960x640, halved on 480x320 screens)
// to Unity's screen (pixels from the bottom-left) and back.
public class iPhoneConver
{
	static float Scale
	{
		get { DEVICETYPE t = MyDevice.Type; return (t == DEVICETYPE.iPhone || t == DEVICETYPE.Android320x480) ? 0.5f : 1f; }
	}

	// Converts the rects in place (top-left GM2 rects become bottom-left screen rects) and returns the same array.
	public static Rect[] CGM2RectArray(Rect[] rects)
	{
		float s = Scale;
		for (int i = 0; i < rects.Length; i++)
		{
			Rect r = rects[i];
			rects[i] = new Rect(r.x * s, Screen.height - (r.y + r.height) * s, r.width * s, r.height * s);
		}
		return rects;
	}

	// A text position in GM2 layout to the screen's pixels (still from the top-left, as texts are placed).
	public static Vector2 CGM2TextPos(Vector2 pos)
	{
		return pos * Scale;
	}

	// A screen point (bottom-left origin) to GM2 coordinates; for a shift (x, 0) the x is the shift in GM2 units.
	public static Vector2 ScreenPosToGm2Pos(Vector2 pos)
	{
		return new Vector2(pos.x, Screen.height - pos.y) / Scale;
	}
}
