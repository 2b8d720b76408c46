// Stand-in for Boo.Lang.Runtime.RuntimeServices, the UnityScript converter's runtime helpers
// (truthiness, unboxing and string concatenation of untyped values), not available here.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// A value is true unless it is null, false, a numeric zero or an empty string.
		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool) return (bool)value;
			string s = value as string;
			if (s != null) return s.Length != 0;
			if (value is UnityEngine.Object) return (UnityEngine.Object)value;
			if (IsNumeric(value)) return Convert.ToDouble(value) != 0;
			return true;
		}

		// An unset untyped field (null) unboxes to false, as it reads in UnityScript.
		public static bool UnboxBoolean(object value)
		{
			if (value == null) return false;
			if (value is bool) return (bool)value;
			return Convert.ToBoolean(value);
		}

		// Any numeric box converts to float; null unboxes to 0.
		public static float UnboxSingle(object value)
		{
			if (value == null) return 0f;
			if (value is float) return (float)value;
			return Convert.ToSingle(value);
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + (rhs == null ? string.Empty : rhs.ToString());
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		static bool IsNumeric(object value)
		{
			switch (Type.GetTypeCode(value.GetType()))
			{
				case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return true;
			}
			return false;
		}
	}
}
