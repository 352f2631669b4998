/*
 * Builds a modal popup at runtime and runs it until a button is released. CreatePanel makes a
 * GameObject under the GUI object with its own GUIManager on the character_shadow layer, a single
 * pop00 sprite and middle-centred texts, then switches on one touch rect per button and locks
 * other touches. Update polls those rects each frame; a release on the button the touch began on
 * restores the earlier lock, destroys the panel and passes that button's index to the callback.
 */
using System;
using UnityEngine;

/// <summary>
/// GM2 popup over everything: title, message and a row of buttons (texts on the pop00 art). A button closes it and
/// calls back with its index; touches beneath stay locked while it is open.
/// </summary>
[Serializable]
public class MyPopPanel : MonoBehaviour
{
	public GM2GUITouchAI sprite;

	public ButtonTouch buttonTouch = new ButtonTouch();

	private MyDelegateType.EventType_Int callback;

	private bool wasLocked;

	public static MyPopPanel CreatePanel(string title, string message, string[] buttons, MyDelegateType.EventType_Int callback)
	{
		GameObject gameObject = new GameObject("MyPopPanel");
		gameObject.transform.parent = ImageLoad.self.GUIObj.transform;
		MyPopPanel pop = (MyPopPanel)gameObject.AddComponent(typeof(MyPopPanel));
		pop.callback = callback;
		Material mat = ImageLoad.self.Create_Material();
		mat.mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/common/", "pop00");
		GUIManager mgr = (GUIManager)gameObject.AddComponent(typeof(GUIManager));
		mgr.layer = GUIManager.Layers.character_shadow;
		mgr.material = mat;
		// Centred on the screen, in GM2 pixels; the buttons share the art's lower quarter.
		float w = mat.mainTexture.width, h = mat.mainTexture.height, left = (Screen.width - w) / 2, top = (Screen.height - h) / 2;
		pop.sprite = new GM2GUITouchAI("pop00", new Vector2(Screen.width / 2, Screen.height / 2), new Vector2(w, h));
		pop.sprite.SetVisible(true);
		mgr.list_sprite.Add(pop.sprite);
		pop.AddText(title, new Vector2(Screen.width / 2, top + h / 8));
		pop.AddText(message, new Vector2(Screen.width / 2, top + h * 3 / 8));
		Rect[] rects = new Rect[buttons.Length];
		for (int i = 0; i < buttons.Length; i++)
		{
			// Equal slices of the art's width: with art 400 wide and two buttons, the rects start
			// at left and left+200, each 200 wide and h/4 tall.
			rects[i] = new Rect(left + w * i / buttons.Length, top + h * 3 / 4, w / buttons.Length, h / 4);
			pop.AddText(buttons[i], rects[i].center);
		}
		pop.buttonTouch.touchRect = MyTouchRect.ConvertRect(iPhoneConver.CGM2RectArray(rects));
		pop.buttonTouch.SwitchAll(true);
		// Lets this panel's own buttons get past the lock set two lines below, which stops the
		// screens beneath.
		pop.buttonTouch.ignoreLock = true;
		pop.wasLocked = ButtonTouch.lockTouch;
		ButtonTouch.lockTouch = true;
		return pop;
	}

	private void AddText(string text, Vector2 pos)
	{
		GameObject obj = new GameObject("Text");
		obj.transform.parent = transform;
		GUITextObj textObj = (GUITextObj)obj.AddComponent(typeof(GUITextObj));
		textObj.text = text;
		textObj.pos = iPhoneConver.CGM2TextPos(pos);
		textObj.anchor = TextAnchor.MiddleCenter;
		textObj.fontSize = 20;
	}

	public virtual void Update()
	{
		buttonTouch.Check();
		if (buttonTouch.touchState == TOUCHSTATE.down && buttonTouch.touchIndex >= 0)
		{
			SoundPlay.Self.PlaySound("button");
		}
		else if (buttonTouch.touchState == TOUCHSTATE.sameup && buttonTouch.touchIndex >= 0)
		{
			// Destroy takes effect after this frame, so the callback still runs, and it runs with
			// the earlier lock already back.
			ButtonTouch.lockTouch = wasLocked;
			Destroy(gameObject);
			if (callback != null)
			{
				callback(buttonTouch.touchIndex);
			}
		}
	}
}
