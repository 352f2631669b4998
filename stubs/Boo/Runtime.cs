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
		// UnityScript's "+": strings join, numbers add.
		public static object op_Addition(object lhs, object rhs)
		{
			if (lhs is string || rhs is string) return string.Concat(lhs, rhs);
			if (lhs is int a && rhs is int b) return a + b;
			return Convert.ToDouble(lhs) + Convert.ToDouble(rhs);
		}
		public static string op_Addition(string lhs, string rhs) { return string.Concat(lhs, rhs); }

		// UnityScript's "==", with Unity's rule that a destroyed object equals null.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is UnityEngine.Object || rhs is UnityEngine.Object) return (UnityEngine.Object)lhs == (UnityEngine.Object)rhs;
			return Equals(lhs, rhs);
		}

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
