using System.Collections.Generic;

// The game's short messages by id, from GameText/<language>/Tips.
public class MyTips
{
	public static string GetTip(int id)
	{
		List<CAPTIONINFO> list = new List<CAPTIONINFO>();
		CAPTIONINFO.Read("GameText/" + Global.LocalPath + "Tips", list);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].id == id)
			{
				return list[i].text;
			}
		}
		return string.Empty;
	}
}
