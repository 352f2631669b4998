// Stand-in for the UnityScript/Boo runtime (Boo.Lang, Boo.Lang.Runtime, UnityScript.Lang) that the game's
// decompiled UnityScript classes call. No registry serves it; only the members the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	// Marks the namespace that the scripts import; they use nothing else of it.
	public static class Builtins { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType);
		}
	}
}

namespace UnityScript.Lang
{
	// UnityScript's growable Array.
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();
		public Array() { }
		public Array(params object[] values) { items.AddRange(values); }
		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		public void Add(object value) { items.Add(value); }
		public int Push(object value) { items.Add(value); return items.Count; }
		public void Clear() { items.Clear(); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}
