// Stand-in for Boo.Lang.Runtime.RuntimeServices, the UnityScript converter's runtime helpers
// (truthiness and unboxing of untyped values), not available here.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// A value is true unless it is null or false.
		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool) return (bool)value;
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
	}
}
