using System;
using System.Collections;

namespace LORROLIO.Support.Tools
{
	/// <summary>
	/// Ordered key/value collection. Values may be changed while the bag is enumerated: the
	/// enumerator walks a snapshot of the entries.
	/// </summary>
	public class PropertyBag : IEnumerable
	{
		private ArrayList keys = new ArrayList();
		private Hashtable values = new Hashtable();

		public PropertyBag()
		{
		}

		public object this[object key]
		{
			get { return values[key]; }
			set
			{
				if (!values.ContainsKey(key))
					keys.Add(key);
				values[key] = value;
			}
		}

		public int Count
		{
			get { return keys.Count; }
		}

		public bool Contains(object key)
		{
			return values.ContainsKey(key);
		}

		public int IndexOf(object key)
		{
			return keys.IndexOf(key);
		}

		public void Remove(object key)
		{
			keys.Remove(key);
			values.Remove(key);
		}

		public void Clear()
		{
			keys.Clear();
			values.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList entries = new ArrayList(keys.Count);
			foreach (object key in keys)
				entries.Add(new DictionaryEntry(key, values[key]));
			return entries.GetEnumerator();
		}
	}
}
