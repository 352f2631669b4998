using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from a fresh engine: no objects, empty PlayerPrefs (kept in a file of its own), the clock at 0.
public abstract class EngineTest : IDisposable
{
	protected EngineTest()
	{
		Host.Out = null;
		Host.PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + Environment.ProcessId + ".txt");
		Host.Reset();
		if (GameObject.Find(MMEgamePlugin.self.name) == null) new GameObject("Receiver#MMEgame").AddComponent<MMEgamePlugin>();
	}

	public virtual void Dispose() { }

	// The game's launch (settings and saves read back, as the logo scene does), then the given scene.
	protected static void Launch(string scene)
	{
		new GameObject("GameSetting").AddComponent<MyGameSetting>();
		Scenes.Register();
		Host.LoadScene(scene);
	}

	// NGUI's click on a named object, and the frames after it.
	protected static void Click(string name) { Scenes.Click(name); Host.Run(0.3f); }
	protected static bool Active(string name) { return GameObject.Find(name) != null; }

	protected static bool Logged(string text) { return Host.Log.Exists(l => l.Contains(text)); }
}
