/*
 * Validates activation codes with a digit checksum and keeps the first accepted code in static
 * state, so later codes are refused while one is stored. The reward list is loaded lazily from the
 * Resources asset ConfigActiveCode.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[Serializable]
public class ConfigActiveCode : ScriptableObject
{
	public String[] code;
	public ActiveRewardInfo[] reward;
	[NonSerialized]
	private static String saveCode = String.Empty;
	[NonSerialized]
	private static ConfigActiveCode activeCode;

	public static void SetCode(string code)
	{
		saveCode = code;
	}

	public static string GetCode()
	{
		return saveCode;
	}

	/// <summary>
	/// Any non-empty stored code counts as redeemed, which makes CheckCode(string) refuse every
	/// further code.
	/// </summary>
	public static bool IsAlreadyGetReward()
	{
		return saveCode.Length > 0;
	}

	public static bool CheckCode(string code)
	{
		if (IsAlreadyGetReward())
		{
			return false;
		}
		if (activeCode == null)
		{
			activeCode = Resources.Load("ConfigActiveCode", typeof(ConfigActiveCode)) as ConfigActiveCode;
		}
		// Int64.Parse throws on text that is not a number, and nothing is stored in that case.
		if (CheckCode(Int64.Parse(code)))
		{
			SetCode(code);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Accepts only 1000001 to 9999998. Digits are weighted 9 down to 3 from the left, and the sum
	/// must divide by 9: 1234567 gives 9+16+21+24+25+24+21 = 140, remainder 5, so it is rejected.
	/// </summary>
	public static bool CheckCode(long l)
	{
		if (l < 1000000.0 || l >= 10000000.0 || l == 1000000.0 || l == 9999999.0)
		{
			return false;
		}
		long num = l / 1000000 * 9;
		long num2 = l / 100000 % 10 * 8;
		long num3 = l / 10000 % 10 * 7;
		long num4 = l / 1000 % 10 * 6;
		long num5 = l / 100 % 10 * 5;
		long num6 = l / 10 % 10 * 4;
		long num7 = l % 10 * 3;
		return (num + num2 + num3 + num4 + num5 + num6 + num7) % 9 == 0;
	}

	public static ActiveRewardInfo[] GetRewardInfo()
	{
		if (activeCode == null)
		{
			activeCode = Resources.Load("ConfigActiveCode", typeof(ConfigActiveCode)) as ConfigActiveCode;
		}
		return activeCode.reward;
	}
}
