/*
 * A modal MonoBehaviour panel that shows the "gift00" image with two touch rects read from
 * "TexFile/gift". ShowPanel creates it on first use; Awake and Show both try Initial, which needs
 * ImageLoad to exist. While shown, the panel sets the global ButtonTouch.lockTouch while its own
 * ButtonTouch ignores the lock, and Update polls touches until Close clears the lock and disables
 * the component. A press plays a sound; a release on rect 0 closes the panel, and on rect 1 also
 * opens a native edit view whose result goes to MenuBegin.GetActiveReward.
 */
using System;
using UnityEngine;

[Serializable]
public class PanelActiveCode : MonoBehaviour
{
	public Material mat;

	public GM2GUITouchAI sprite;

	public ButtonTouch buttonTouch;

	/// <summary>
	/// Rects as read from the file; a clone is converted, so these keep their file values.
	/// </summary>
	private Rect[] before_rect;

	/// <summary>
	/// Set by a press this panel saw, so a release only counts after such a press.
	/// </summary>
	private bool isTouchDown;

	private bool initialComplete;

	[NonSerialized]
	public static PanelActiveCode self;

	public PanelActiveCode()
	{
		buttonTouch = new ButtonTouch();
	}

	public virtual bool Initial()
	{
		// With no ImageLoad yet, nothing is built and false is returned so callers can retry or
		// disable the component.
		if (ImageLoad.self != null)
		{
			mat = ImageLoad.self.Create_Material();
			mat.mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/" + Global.LocalPath, "gift00");
			Rect rect = new Rect(Screen.width / 2, Screen.height / 2, mat.mainTexture.width, mat.mainTexture.height);
			GUIMgrInfo mgrInfo = ImageLoad.self.Create_SpriteList("ActiveCode", GUIManager.Layers.character_shadow, rect, true, mat);
			sprite = mgrInfo.list_sprite[mgrInfo.list_sprite.Count - 1];
			before_rect = new Rect[2];
			ReadFile.ReadTouchInfoFile(MyDevice.DevicePath + "TexFile/gift", before_rect);
			Rect[] rects = (Rect[])before_rect.Clone();
			// Converts the cloned rects in place to screen coordinates before they become touch
			// rects.
			iPhoneConver.CGM2RectArray(rects);
			buttonTouch.touchRect = MyTouchRect.ConvertRect(rects);
			// Lets this panel's buttons keep working while it holds the global lockTouch.
			buttonTouch.ignoreLock = true;
			initialComplete = true;
			return true;
		}
		return false;
	}

	public virtual void Show()
	{
		if (!initialComplete)
		{
			Initial();
		}
		// Checked again because the retry above can fail as well.
		if (!initialComplete)
		{
			Debug.Log("* Can't show activecode panel, because initial fail");
			return;
		}
		sprite.SetVisible(true);
		buttonTouch.SwitchAll(true);
		ButtonTouch.lockTouch = true;
		// Enabling the component lets Update start polling.
		enabled = true;
	}

	public virtual void Close()
	{
		sprite.SetVisible(false);
		buttonTouch.SwitchAll(false);
		ButtonTouch.lockTouch = false;
		enabled = false;
	}

	public virtual void Awake()
	{
		if (!Initial())
		{
			enabled = false;
		}
	}

	public virtual void Update()
	{
		buttonTouch.Check();
		if (buttonTouch.touchState == TOUCHSTATE.down)
		{
			int index = buttonTouch.touchIndex;
			if (index == 0)
			{
				SoundPlay.Self.PlaySound("button");
			}
			else if (index == 1)
			{
				SoundPlay.Self.PlaySound("button");
			}
			isTouchDown = true;
		}
		else if (buttonTouch.touchState == TOUCHSTATE.sameup)
		{
			// Ignores a release whose press this panel did not see, such as a touch begun before
			// Show.
			if (!isTouchDown)
			{
				return;
			}
			int index2 = buttonTouch.touchIndex;
			if (index2 == 0)
			{
				Close();
			}
			else if (index2 == 1)
			{
				Close();
				AlertViewPlugin.showEditView(string.Empty, MyTips.GetTip(40), string.Empty, new string[2]
				{
					MyTips.GetTip(42),
					MyTips.GetTip(43)
				}, MenuBegin.GetActiveReward);
			}
			isTouchDown = false;
		}
		else if (buttonTouch.touchState == TOUCHSTATE.anotherup)
		{
		}
	}

	public static void ShowPanel()
	{
		if (self == null)
		{
			GameObject gameObject = new GameObject("PanelActiveCode");
			// AddComponent runs Awake at once, so Initial is tried before the Show below; self is
			// set only here.
			self = (PanelActiveCode)gameObject.AddComponent(typeof(PanelActiveCode));
		}
		self.Show();
	}
}
