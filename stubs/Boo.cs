// Stand-in for the runtime of Boo, the language some of the game's scripts were converted from:
// the few RuntimeServices helpers the converted code calls. Not Boo's code.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boxed numbers compare by value.
		public static bool EqualityOperator(object _a, object _b)
		{
			if (isNumber(_a) && isNumber(_b)) return Convert.ToDouble(_a) == Convert.ToDouble(_b);
			return Equals(_a, _b);
		}

		public static bool ToBool(object _value)
		{
			if (_value == null) return false;
			if (_value is bool) return (bool)_value;
			if (isNumber(_value)) return Convert.ToDouble(_value) != 0;
			return true;
		}

		public static int UnboxInt32(object _value) { return Convert.ToInt32(_value); }

		static bool isNumber(object _value) { return _value is int || _value is long || _value is float || _value is double || _value is short || _value is byte; }
	}
}
