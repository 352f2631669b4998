// The player's scenes, built in code as the Unity scenes would hold them: only the objects and fields that the
// scripts use, wired as they expect. Also what the typed commands reach in them.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		Host.RegisterScene("Scene_Logo", Logo);
		Host.RegisterScene("Scene_MainMenu", MainMenu);
		RegisterLobbyAndStage();
	}

	// The game's start: the logo scene, as the build's first scene.
	public static void Start()
	{
		Register();
		Host.LoadScene("Scene_Logo");
	}

	static void Logo()
	{
		new GameObject("GameSetting").AddComponent<MyGameSetting>();
		GameObject logo = new GameObject("Logo");
		logo.AddComponent<UITexture>();
		logo.AddComponent<LogoFade>();
	}

	// ---- building blocks ----
	static GameObject Obj(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}
	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }
	// An NGUI button: clicking it calls the handler with the object the scene gives (the button by default).
	static GameObject Button(string name, GameObject parent, Action<GameObject> onClick, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		Add<UISprite>(go).spriteName = name;
		Add<UIButton>(go).onClick = () => onClick(go);
		return go;
	}
	static UILabel Label(string name, GameObject parent) { return Add<UILabel>(Obj(name, parent)); }
	static UITexture Tex(string name, GameObject parent) { return Add<UITexture>(Obj(name, parent)); }
	static Texture2D Art(string name) { return new Texture2D(1, 1) { name = name }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	static List<Texture> Arts(string name, int count)
	{
		List<Texture> list = new List<Texture>();
		for (int i = 0; i < count; i++) list.Add(Art(name + i));
		return list;
	}

	// The GM2 side's "GUI": its sprite lists, texts and sounds.
	static GameObject Gm2Root()
	{
		GameObject gui = Obj("GUI", null);
		Add<ImageLoad>(gui);
		Add<ManagerText>(gui);
		Add<SoundPlay>(gui);
		return gui;
	}

	// NGUI's click on the named object (or path).
	public static void Click(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) { Console.WriteLine("! no active object " + name); return; }
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	public static void Send(string objectName, string method, string arg)
	{
		// A purchase is answered by the billing stand-ins alone.
		if (objectName == "Receiver#MMEgame" || objectName == "InAppPurchasePluginReceive#")
		{
			Console.WriteLine("! " + objectName + " takes answers from billing only, not from send");
			return;
		}
		GameObject go = GameObject.Find(objectName);
		if (go == null) { Console.WriteLine("! no active object " + objectName); return; }
		if (arg == null) { go.SendMessage(method); return; }
		// A trigger message carries the Collider of the object that touched it, named by the argument.
		if (method == "OnTriggerEnter")
		{
			GameObject other = GameObject.Find(arg);
			if (other == null) { Console.WriteLine("! no active object " + arg); return; }
			go.SendMessage(method, other.GetComponent<Collider>());
			return;
		}
		go.SendMessage(method, Parse(arg));
	}

	static object Parse(string arg)
	{
		int i;
		float f;
		if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		if (arg == "true" || arg == "false") return arg == "true";
		return arg;
	}

	public static void Answer(int button, string text)
	{
		if (com.UnityAlertViewPlugin.AlertViewWrapper.Answer(button, text)) return;
		Console.WriteLine(com.UnityAlertViewPlugin.AlertViewWrapper.AnyOpen ? "! the dialog has no button " + button : "! no dialog is open");
	}

	// What is visible now: the GM2 sprites and texts, the active NGUI objects and their label texts.
	public static void Show()
	{
		foreach (GameObject go in Host.Objects())
		{
			if (!go.activeInHierarchy) continue;
			GUIManager mgr = go.GetComponent<GUIManager>();
			if (mgr != null)
				foreach (GM2GUITouchAI s in mgr.list_sprite)
					if (s.visible) Console.WriteLine("sprite " + s.name + " at " + s.pos + (s.scale != Vector2.one ? " x" + s.scale.x : "") + (s.color != Color.white ? " " + s.color : ""));
			GUITextObj text = go.GetComponent<GUITextObj>();
			if (text != null && text.enabled) Console.WriteLine("text \"" + text.text + "\" at " + text.pos);
			if (go.GetComponent<UILabel>() != null) Console.WriteLine("label " + go.name + ": " + go.GetComponent<UILabel>().text);
			else if (go.GetComponent<UIWidget>() != null || go.GetComponent<UIButton>() != null) Console.WriteLine("ngui " + go.name);
		}
	}
}
