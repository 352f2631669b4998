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
		Host.PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		Host.Reset();
		if (GameObject.Find(MMEgamePlugin.self.name) == null) new GameObject("Receiver#MMEgame").AddComponent<MMEgamePlugin>();
	}

	public virtual void Dispose() { }

	protected static bool Logged(string text) { return Host.Log.Exists(l => l.Contains(text)); }
}
