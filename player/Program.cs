// The game's start: does the host's part of the Unity player. It builds the scenes (Scenes.cs), starts at the
// logo scene, runs frames and turns typed commands (one a line) into input. See the README for the commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Host.PrefsPath = "player-prefs.txt";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
			case "--provider": AndroidDevice.Provider = int.Parse(args[i + 1]); break;
			case "--sim": AndroidDevice.SimType = int.Parse(args[i + 1]); break;
			case "--prefs": Host.PrefsPath = args[i + 1]; break;
			default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		int provider = AndroidDevice.Provider, sim = AndroidDevice.SimType;
		Host.Reset(keepPrefs: true);
		AndroidDevice.Provider = provider;
		AndroidDevice.SimType = sim;
		Scenes.Start();
		Host.Frame();

		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try { Run(line); }
			catch (Exception ex) { Console.WriteLine("! " + ex.Message); }
		}
		return 0;
	}

	static void Run(string line)
	{
		// Words split at spaces; a name with spaces goes in double quotes ("UI Root").
		string[] p = System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
		float F(int i) { return float.Parse(p[i], CultureInfo.InvariantCulture); }
		switch (p[0])
		{
		case "click": Scenes.Click(string.Join(" ", p.Skip(1))); Settle(); break;
		// GM2 screens: pixels from the top-left corner, as `show` prints them; Unity's touches count from the bottom.
		case "touch": Host.Tap(F(1), Screen.height - F(2)); Settle(); break;
		case "drag": Host.Drag(F(1), Screen.height - F(2), F(3), Screen.height - F(4)); Settle(); break;
		case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), p[1], true)); Settle(); break;
		case "send": Scenes.Send(p[1], p[2], p.Length > 3 ? string.Join(" ", p.Skip(3)) : null); Settle(); break;
		case "answer": Scenes.Answer(int.Parse(p[1]), p.Length > 2 ? string.Join(" ", p.Skip(2)) : ""); Settle(); break;
		case "wait": Host.Run(F(1)); break;
		case "show": Scenes.Show(); break;
		case "prefs": foreach (var kv in PlayerPrefs.All()) Console.WriteLine(kv.Key + " = " + kv.Value); break;
		case "quit": Host.QuitRequested = true; break;
		default: Console.WriteLine("! unknown command " + p[0]); break;
		}
	}

	// Frames until the typed input has been taken and what it started has answered.
	static void Settle()
	{
		while (Host.InputPending && !Host.QuitRequested) Host.Frame();
		Host.Run(0.1f);
	}
}
