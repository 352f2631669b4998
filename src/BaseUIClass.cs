using UnityEngine;
using System;
using Array = UnityScript.Lang.Array;

// Base of the GM2 menu and lobby screens: a screen owns its touch buttons and answers, each frame, the state to go to.
[Serializable]
public class BaseUIClass
{
	public ButtonTouch buttonTouch = new ButtonTouch();
	// The screen's own state: CheckButton returns it while the screen stays open.
	public int keyState;
	public Material[] mat;
	public Array[] list_info_tex;
	public Array[] list_info_plist;

	public virtual void Init(MyTouchRect[] touchRect, Array[] list_info_tex, Array[] list_info_plist) { }
	public virtual void CheckIn() { }
	public virtual void CheckOut() { }
	public virtual int CheckButton() { return keyState; }
	// True while next is this screen's own state (the manager keeps it open).
	public virtual bool Check_State(int next) { return next == keyState; }
	public virtual void OnApplicationPause(bool pause) { }
}
