using System.Collections.Generic;

// One row of a caption file, "id|text"; the text may hold further '|' parts and "\n" for a line break.
public class CAPTIONINFO
{
	public int id;

	public string text;

	public static void Read(string file_path, List<CAPTIONINFO> list)
	{
		string[] rows = TxtReader.Read(string.Empty, file_path, "\n", TxtReader.ReaderType.inResource);
		for (int i = 0; i < rows.Length; i++)
		{
			int cut = rows[i].IndexOf('|');
			if (cut > 0)
			{
				CAPTIONINFO info = new CAPTIONINFO();
				info.id = int.Parse(rows[i].Substring(0, cut));
				info.text = rows[i].Substring(cut + 1);
				list.Add(info);
			}
		}
	}
}

// A caption as the lobby screens show it: its id and its parts (e.g. name, description), line breaks made real.
public class CAPTIONDETAIL
{
	public int id;

	public string[] text;

	public void Init(int id, string text)
	{
		this.id = id;
		this.text = text.Replace("\\n", "\n").Split('|');
	}
}
