using UnityEngine;
using System;

// Touch buttons of a GM2 screen: each Check reads the frame's touch against the switched-on rects.
[Serializable]
public class ButtonTouch
{
	// Set by an open panel: every ButtonTouch but the panel's own (ignoreLock) then takes no input.
	public static bool lockTouch;
	public bool ignoreLock;
	public MyTouchRect[] touchRect;
	public TOUCHSTATE touchState;
	// The switched-on rect under the touch when it went down (-1: none); kept through the move and the release.
	public int touchIndex = -1;
	// How far the touch moved since the last frame (screen pixels).
	public Vector2 touchDis;
	private bool pressed;
	private Vector2 lastPos;

	public void Switch(int index, bool on)
	{
		touchRect[index].enabled = on;
	}

	public void SwitchAll(bool on)
	{
		for (int i = 0; i < touchRect.Length; i++) touchRect[i].enabled = on;
	}

	// Puts the rect where the touch file put it, moved by shift.
	public void RectReset(int index, Vector2 shift)
	{
		MyTouchRect r = touchRect[index];
		r.rect = new Rect(r.rect_base.x + shift.x, r.rect_base.y + shift.y, r.rect_base.width, r.rect_base.height);
	}

	public void Check()
	{
		touchState = TOUCHSTATE.none;
		if (lockTouch && !ignoreLock)
		{
			pressed = false;
			return;
		}
		if (Input.touchCount == 0) return;
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			pressed = true;
			touchIndex = IndexAt(touch.position);
			touchState = TOUCHSTATE.down;
		}
		else if (!pressed) return;
		else if (touch.phase == TouchPhase.Moved)
		{
			touchDis = touch.position - lastPos;
			touchState = TOUCHSTATE.move;
		}
		else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			pressed = false;
			touchState = IndexAt(touch.position) == touchIndex ? TOUCHSTATE.sameup : TOUCHSTATE.anotherup;
		}
		lastPos = touch.position;
	}

	// The Android back key.
	public bool Check_ButtonBack()
	{
		return (!lockTouch || ignoreLock) && Input.GetKeyDown(KeyCode.Escape);
	}

	int IndexAt(Vector2 pos)
	{
		if (touchRect != null)
			for (int i = 0; i < touchRect.Length; i++)
				if (touchRect[i].enabled && touchRect[i].rect.Contains(pos)) return i;
		return -1;
	}
}
