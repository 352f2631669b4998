/*
 * One reward entry: type 0 grants count gold; any other type grants count items of that type.
 */
using System;

[Serializable]
public class ActiveRewardInfo
{
	public int type;
	public int count;
}
