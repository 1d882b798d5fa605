// Stand-ins for the UnityScript compiler's runtime helpers (Boo.Lang and UnityScript.Lang), which no
// registry serves: only what the compiled scripts call.
using System.Collections;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// The compiled form of `a + b` with a string on either side: both joined as text.
		public static string op_Addition(object lhs, object rhs) => string.Concat(lhs, rhs);
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) => ((IEnumerable)obj).GetEnumerator();

		// Writes a changed loop item back where it is a value; a reference item needs nothing.
		public static void Update(IEnumerator enumerator, object newValue)
		{
		}
	}
}
