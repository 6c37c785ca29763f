// Stand-in for UnityScript.Lang's runtime services, which compiled UnityScript calls.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null) return new object[0].GetEnumerator();
			if (obj is IEnumerator e) return e;
			if (obj is IEnumerable en) return en.GetEnumerator();
			throw new ArgumentException(obj.GetType() + " is not enumerable");
		}

		// UnityScript writes a changed loop value back through this; .NET enumerators need nothing.
		public static void Update(IEnumerator e, object newValue)
		{
		}

		public static Type GetTypeOf(object obj)
		{
			return obj == null ? null : obj.GetType();
		}
	}
}
