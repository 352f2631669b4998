using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The GM2 GUI classes as the screens use them: touch buttons from the menu's touch file, sprite animation, quad
// buttons and sounds, driven through the engine's frames and input.
public class GuiTests : EngineTest
{
	public GuiTests() { ButtonTouch.lockTouch = false; }
	public override void Dispose() { ButtonTouch.lockTouch = false; SoundManager.vol_sound = 1f; }

	// A screen's buttons, checked each frame as MenuBegin does; notes each state with its index.
	class Probe : MonoBehaviour
	{
		public ButtonTouch buttonTouch = new ButtonTouch();
		public List<string> seen = new List<string>();
		void Update()
		{
			buttonTouch.Check();
			if (buttonTouch.Check_ButtonBack()) seen.Add("back");
			if (buttonTouch.touchState != TOUCHSTATE.none) seen.Add(buttonTouch.touchState + " " + buttonTouch.touchIndex);
		}
	}

	// The main menu's rects, read and converted as ManagerMenu does, with the given ones switched on.
	static Probe MenuButtons(params int[] on)
	{
		Rect[] rects = new Rect[14];
		ReadFile.ReadTouchInfoFile(MyDevice.DevicePath + "TexFile/menu", rects);
		Probe p = new GameObject("screen").AddComponent<Probe>();
		p.buttonTouch.touchRect = MyTouchRect.ConvertRect(iPhoneConver.CGM2RectArray(rects));
		foreach (int i in on) p.buttonTouch.Switch(i, true);
		return p;
	}

	// The player's `touch X Y`: pixels from the top-left, as the touch file gives its rects.
	static void Touch(float x, float y) { Host.Tap(x, 480 - y); Host.Run(0.1f); }

	[Fact]
	public void ButtonTouch_ReportsDownUpAndMoveOverTheFileRects()
	{
		Probe p = MenuButtons(0, 1, 2);
		Touch(400, 250);
		Host.Drag(400, 480 - 250, 400, 480 - 400, 2);
		Host.Run(0.1f);
		Assert.Equal("down 2,sameup 2,down 2,move 2,move 2,anotherup 2", string.Join(",", p.seen));
		Assert.Equal(new Vector2(0, -75), p.buttonTouch.touchDis);
		// RectReset shifts from the file's place, not from the last shift.
		p.seen.Clear();
		p.buttonTouch.RectReset(2, new Vector2(0, 100));
		p.buttonTouch.RectReset(2, new Vector2(0, 100));
		Touch(400, 150);
		Assert.Equal("down 2,sameup 2", string.Join(",", p.seen));
	}

	[Fact]
	public void ButtonTouch_IgnoresSwitchedOffRects_AndLockedButtonsUnlessIgnoreLock()
	{
		Probe menu = MenuButtons(1);
		Touch(400, 250);
		Assert.Equal("down -1,sameup -1", string.Join(",", menu.seen));
		menu.seen.Clear();
		Probe panel = MenuButtons(2);
		panel.buttonTouch.ignoreLock = true;
		ButtonTouch.lockTouch = true;
		Touch(400, 250);
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.Empty(menu.seen);
		Assert.Equal("down 2,sameup 2,back", string.Join(",", panel.seen));
	}

	[Fact]
	public void SpriteScaleAnimation_PlaysItsStepsInTurn_HoldsWhileDisabled_AndLoops()
	{
		ImageLoad load = new GameObject("GUI").AddComponent<ImageLoad>();
		Assert.Null(load.Get_Mgrinfo("icon"));
		GUIMgrInfo info = load.Create_SpriteList("icon", GUIManager.Layers.menu, new Rect(100, 50, 40, 40), true, load.Create_Material());
		Assert.Same(info.guimgr, GameObject.Find("/GUI/GUIMgr#icon").GetComponent<GUIManager>());
		GM2GUITouchAI sprite = info.list_sprite[0];
		sprite.Reset_ScaleAnimation(true);
		// As MenuBegin's pulse: a held step that hands on to a growing one.
		GUIScaleSimple hold = new GUIScaleSimple(), grow = new GUIScaleSimple();
		hold.Init(1f, Vector2.one, Vector2.one);
		hold.Set_Enabled(true);
		grow.Init(1f, Vector2.one, new Vector2(1.2f, 1.2f));
		grow.Set_Enabled(false);
		sprite.Add_ScaleAnimation(hold);
		sprite.Add_ScaleAnimation(grow);
		Host.Run(1.5f);
		Assert.True(sprite.scale.x > 1.04f && sprite.scale.x < 1.16f);
		sprite.enabled = false;
		Vector2 held = sprite.scale;
		Host.Run(1f);
		Assert.Equal(held, sprite.scale);
		sprite.enabled = true;
		Host.Run(1.1f);
		Assert.True(sprite.scale.x < 1.04f);
	}

	// A touch on a GM2 quad reaches its buttons as Down and Up; Button2 has no Up handler, and plays its
	// frames once.
	[Fact]
	public void QuadButtons_LogDownAndUpOnATouch()
	{
		GameObject b4 = Quad("quad4", 100, 100);
		b4.AddComponent<Button4>();
		GameObject b2 = Quad("quad2", 300, 100);
		b2.AddComponent<Button2>();
		Host.Tap(100, 100);
		Host.Tap(300, 110);
		Host.Tap(600, 400);
		Host.Run(0.5f);
		Assert.Equal(new[] { "quad4 Down", "quad4 Up", "quad2 Down" }, Host.Log.ToArray());
		Assert.InRange(b2.GetComponent<GUIQuadObj>().frame, 5, 7);
		Host.Run(1.5f);
		Assert.Equal(13, b2.GetComponent<GUIQuadObj>().frame);
	}

	static GameObject Quad(string name, float x, float y)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.localScale = new Vector3(80, 60, 1);
		go.AddComponent<GUIQuadObj>();
		return go;
	}

	// LittleCallSound and SoundPlay's sounds play once at the sound volume, then go; the music loops.
	[Fact]
	public void Sounds_PlayOnceAtTheSoundVolume_AndTheMusicLoops()
	{
		new GameObject("GUI").AddComponent<SoundPlay>();
		SoundPlay.Self.Set_SoundVol(0.4f);
		SoundPlay.Self.PlayMusic();
		LittleCallSound call = new GameObject("call").AddComponent<LittleCallSound>();
		call.sound_clip = (AudioClip)Resources.Load("Sound/button", typeof(AudioClip));
		new GameObject("silent").AddComponent<LittleCallSound>();
		Host.Frame();
		SoundPlay.Self.PlaySound("button");
		AudioSource once = GameObject.Find("LittleCallSound").GetComponent<AudioSource>(), button = GameObject.Find("button").GetComponent<AudioSource>();
		Assert.Same(call.sound_clip, once.clip);
		Assert.True(once.isPlaying && once.volume == 0.4f && button.isPlaying && button.volume == 0.4f);
		Host.Run(0.5f);
		List<string> sounds = new List<string>();
		foreach (GameObject go in Host.Objects()) if (go.GetComponent<AudioSource>() != null) sounds.Add(go.name);
		Assert.Equal(new[] { "GUI" }, sounds);
		AudioSource music = GameObject.Find("GUI").GetComponent<AudioSource>();
		Assert.True(music.isPlaying && music.loop && music.volume == SoundManager.vol_music);
	}
}
