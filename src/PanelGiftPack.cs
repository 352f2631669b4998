using System;
using UnityEngine;

/// <summary>
/// Gift-pack panel, like PanelGiftBeginner: Close or buy. A pack is bought through ChinaMobileTool by its name (the
/// NGUI's pack buttons send theirs); a paid one starts the day's wait (Global.buyPackTime) and is marked bought.
/// </summary>
[Serializable]
public class PanelGiftPack : MonoBehaviour
{
	public Material mat;

	public GM2GUITouchAI sprite;

	public ButtonTouch buttonTouch = new ButtonTouch();

	// The pack being paid for.
	private string packName;

	private bool isTouchDown;

	private bool initialComplete;

	[NonSerialized]
	public static PanelGiftPack self;

	public virtual bool Initial()
	{
		if (ImageLoad.self != null)
		{
			mat = ImageLoad.self.Create_Material();
			mat.mainTexture = ImageLoad.self.Get_Texture(MyDevice.DevicePath + "UITexture/" + Global.LocalPath, "gift02");
			Rect rect = new Rect(Screen.width / 2, Screen.height / 2, mat.mainTexture.width, mat.mainTexture.height);
			GUIMgrInfo mgrInfo = ImageLoad.self.Create_SpriteList("GiftPack", GUIManager.Layers.character_shadow, rect, false, mat);
			sprite = mgrInfo.list_sprite[mgrInfo.list_sprite.Count - 1];
			Rect[] rects = new Rect[2];
			ReadFile.ReadTouchInfoFile(MyDevice.DevicePath + "TexFile/gift", rects);
			buttonTouch.touchRect = MyTouchRect.ConvertRect(iPhoneConver.CGM2RectArray(rects));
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
		if (!initialComplete)
		{
			Debug.Log("* Can't show gift pack panel, because initial fail");
			return;
		}
		sprite.SetVisible(true);
		buttonTouch.SwitchAll(true);
		ButtonTouch.lockTouch = true;
		enabled = true;
	}

	public virtual void Close()
	{
		sprite.SetVisible(false);
		buttonTouch.SwitchAll(false);
		ButtonTouch.lockTouch = false;
		enabled = false;
	}

	// Placed in the scene, the panel is the one SendToJavaScript reaches, hidden until ShowPanel.
	public virtual void Awake()
	{
		self = this;
		if (!Initial())
		{
			enabled = false;
		}
		else
		{
			Close();
		}
	}

	public virtual void Update()
	{
		buttonTouch.Check();
		if (buttonTouch.touchState == TOUCHSTATE.down)
		{
			if (buttonTouch.touchIndex >= 0)
			{
				SoundPlay.Self.PlaySound("button");
			}
			isTouchDown = true;
		}
		else if (buttonTouch.touchState == TOUCHSTATE.sameup && isTouchDown)
		{
			if (buttonTouch.touchIndex == 0)
			{
				Close();
			}
			else if (buttonTouch.touchIndex == 1)
			{
				// The panel's art offers the first of the NGUI's packs.
				OnGiftPackToGo("Item");
			}
			isTouchDown = false;
		}
	}

	// Buttons stay off while payment is pending; only the fail callback turns them back on.
	public virtual void OnGiftPackToGo(string name)
	{
		packName = name;
		buttonTouch.SwitchAll(false);
		ChinaMobileTool.self.DirectPay((string)ChinaMobileTool.tableCommodity[name], name, OnBillingSuccess, OnBillingFail);
	}

	public virtual void OnBillingSuccess(string flag)
	{
		Global.buyPackTime = DateTime.Now.ToString("yyyy/MM/dd");
		PlayerPrefs.SetString(SAVEDATATAG.BUYPACKTIME.ToString(), Global.buyPackTime);
		PlayerPrefs.SetInt("isBuy" + packName + "Pack", 1);
		RefreshNgui();
		MyPopPanel.CreatePanel(string.Empty, MyTips.GetTip(44), new string[1]
		{
			MyTips.GetTip(42)
		}, OnClosePop);
	}

	public virtual void OnBillingFail()
	{
		buttonTouch.SwitchAll(true);
		RefreshNgui();
	}

	// The NGUI pack windows show the answer at once: a paid pack greyed, the others buyable.
	private void RefreshNgui()
	{
		if (GiftPackMag.Instance != null)
		{
			GiftPackMag.Instance.checkUI();
		}
	}

	public virtual void OnClosePop(int index)
	{
		Close();
	}

	public static void ShowPanel()
	{
		if (self == null)
		{
			GameObject gameObject = new GameObject("PanelGiftPack");
			self = (PanelGiftPack)gameObject.AddComponent(typeof(PanelGiftPack));
		}
		self.Show();
	}
}
