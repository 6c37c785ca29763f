// Stand-in for Boo.Lang's DuckTyped attribute: a marker with no behaviour.
using System;

namespace Boo.Lang
{
	[AttributeUsage(AttributeTargets.All)]
	public class DuckTypedAttribute : Attribute
	{
	}
}
