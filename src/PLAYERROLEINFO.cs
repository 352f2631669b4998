using System.Collections.Generic;

// A role's star data from GameData/PlayerRoleInfo ("id|up_point|max_point" a row): the stars its upgrades add and
// its star cap.
public class PLAYERROLEINFO
{
	public int id;

	public int up_point;

	public int max_point;

	private static Dictionary<int, PLAYERROLEINFO> table;

	public static PLAYERROLEINFO GetData(int id)
	{
		if (table == null)
		{
			table = new Dictionary<int, PLAYERROLEINFO>();
			string[] rows = TxtReader.Read("GameData/", "PlayerRoleInfo", "\n", TxtReader.ReaderType.inResource);
			for (int i = 0; i < rows.Length; i++)
			{
				string[] cols = rows[i].Split('|');
				if (cols.Length == 3)
				{
					PLAYERROLEINFO info = new PLAYERROLEINFO();
					info.id = int.Parse(cols[0]);
					info.up_point = int.Parse(cols[1]);
					info.max_point = int.Parse(cols[2]);
					table[info.id] = info;
				}
			}
		}
		PLAYERROLEINFO result;
		table.TryGetValue(id, out result);
		return result;
	}
}
