// Stand-in for the Boo.Lang runtime (not the real library): the few runtime services that scripts compiled from
// UnityScript call, following Boo's rules for equality, truth and coercion.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boo's ==: null equals only null (so null is not equal to false); numbers compare by value.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null) return lhs == rhs;
			if (ReferenceEquals(lhs, rhs)) return true;
			if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		static bool IsNumber(object o) { return o is int || o is long || o is float || o is double || o is short || o is byte || o is decimal || o is uint || o is ulong; }

		// Boo's truth: null, false, zero and the empty string are false; anything else is true.
		public static bool ToBool(object o)
		{
			if (o == null) return false;
			if (o is bool) return (bool)o;
			if (IsNumber(o)) return Convert.ToDouble(o) != 0;
			if (o is string) return ((string)o).Length != 0;
			return true;
		}

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType == typeof(bool)) return ToBool(value);
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType)) return Convert.ChangeType(value, toType);
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType);
		}
	}
}

namespace Boo.Lang.Runtime.DynamicDispatching
{
	// The namespace exists for the scripts' using directives; nothing in it is called.
	internal static class Dispatcher { }
}
