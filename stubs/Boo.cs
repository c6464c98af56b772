// Stand-in for the Boo and UnityScript runtimes (Boo.Lang.Runtime, UnityScript.Lang): the helpers that
// code compiled from UnityScript calls for string joins, coercions, truthiness and enumeration.
using System;
using System.Collections;
using UnityEngine;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType) { return value; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is UnityEngine.Object || rhs is UnityEngine.Object) return (lhs as UnityEngine.Object) == (rhs as UnityEngine.Object);
			return Equals(lhs, rhs);
		}
		// Boo truthiness: null, false, zero and "" are false.
		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool b) return b;
			if (value is string s) return s.Length > 0;
			if (value is UnityEngine.Object o) return o;
			if (value is IConvertible c && value.GetType().IsPrimitive) return c.ToDouble(null) != 0;
			return true;
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }
		// Writes a loop variable back into a value-type collection; a Transform's children need nothing.
		public static void Update(IEnumerator e, object newValue) { }
	}

	// UnityScript's dynamic array: a list of objects.
	public class Array : ArrayList
	{
		public Array() { }
		Array(ICollection items) : base(items) { }
		public static implicit operator Array(System.Array items) { return new Array(items); }
	}
}
