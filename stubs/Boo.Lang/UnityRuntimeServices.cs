// Stand-in for UnityScript.Lang.UnityRuntimeServices, the UnityScript converter's runtime helpers
// for `for (x in collection)` loops, not available here.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// Enumerates an IEnumerable.
		public static IEnumerator GetEnumerator(object obj)
		{
			return ((IEnumerable)obj).GetEnumerator();
		}

		// Writes a loop variable back into the collection being enumerated. A list's or array's
		// enumerator holds copies of references, so for the collections src/ enumerates there is
		// nothing to write back.
		public static void Update(IEnumerator enumerator, object newValue)
		{
		}
	}
}
