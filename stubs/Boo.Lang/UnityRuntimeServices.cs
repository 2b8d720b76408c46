// Stand-in for UnityScript.Lang.UnityRuntimeServices, the UnityScript converter's runtime helpers
// for `for (x in collection)` loops, not available here.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// Enumerates an IEnumerable; a Transform enumerates its children.
		public static IEnumerator GetEnumerator(object obj)
		{
			UnityEngine.Transform transform = obj as UnityEngine.Transform;
			if (transform != null) return Children(transform);
			return ((IEnumerable)obj).GetEnumerator();
		}

		static IEnumerator Children(UnityEngine.Transform transform)
		{
			int count = transform.childCount;
			for (int i = 0; i < count; i++)
			{
				yield return transform.GetChild(i);
			}
		}

		// Writes a loop variable back into the collection being enumerated. A list's or array's
		// enumerator holds copies of references, so for the collections src/ enumerates there is
		// nothing to write back.
		public static void Update(IEnumerator enumerator, object newValue)
		{
		}
	}
}
