// Stand-in for the UnityScript.Lang runtime (not the real library): UnityScript's growable Array and the
// helpers that scripts compiled from UnityScript call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		// Setting past the end grows the array; reading past the end throws.
		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}
		public int length { get { return items.Count; } }
		public void Add(object value) { items.Add(value); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object o)
		{
			if (o is IEnumerable) return ((IEnumerable)o).GetEnumerator();
			throw new ArgumentException(o + " cannot be enumerated");
		}
		// Writes a changed loop variable back into its collection; a transform's children need nothing written.
		public static void Update(IEnumerator e, object newValue) { }
	}
}
