using UnityEngine;

// Reads a text file into its rows: path + name from Resources, split by the separator, empty rows dropped; an absent
// or empty file gives no rows.
public class TxtReader
{
	public enum ReaderType
	{
		inResource
	}

	public static string[] Read(string path, string name, string separator, ReaderType type)
	{
		TextAsset textAsset = Resources.Load(path + name, typeof(TextAsset)) as TextAsset;
		if (textAsset == null)
		{
			return new string[0];
		}
		return textAsset.text.Replace("\r", string.Empty).Split(new string[1] { separator }, System.StringSplitOptions.RemoveEmptyEntries);
	}
}
