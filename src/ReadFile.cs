using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

// Layout files: text resources of numbers (and names), one entry a line, separated by spaces, tabs or commas.
public class ReadFile
{
	// Fills rects with the "x y width height" lines of a touch file (GM2 pixels, top-left origin).
	public static void ReadTouchInfoFile(string path, Rect[] rects)
	{
		List<string[]> lines = ReadLines(path);
		for (int i = 0; i < rects.Length && i < lines.Count; i++)
			rects[i] = new Rect(Num(lines[i][0]), Num(lines[i][1]), Num(lines[i][2]), Num(lines[i][3]));
	}

	internal static List<string[]> ReadLines(string path)
	{
		TextAsset file = (TextAsset)Resources.Load(path, typeof(TextAsset));
		List<string[]> lines = new List<string[]>();
		foreach (string line in file.text.Split('\n'))
		{
			string[] items = line.Split(new char[] { ' ', '\t', ',', '\r' }, StringSplitOptions.RemoveEmptyEntries);
			if (items.Length > 0) lines.Add(items);
		}
		return lines;
	}

	internal static float Num(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
}
