using System;
using System.Collections.Generic;

namespace meldefen
{
	/// <summary>
	/// A list of delegates invoked in the order they were added.
	/// </summary>
	public class SimpleEventList<T> where T : Delegate
	{
		private readonly List<T> entries;

		public SimpleEventList()
		{
			entries = new List<T>();
		}

		public SimpleEventList(int capacity)
		{
			entries = new List<T>(capacity);
		}

		public T this[int index] => entries[index];

		public void Add(T entry)
		{
			entries.Add(entry);
		}

		public void Invoke()
		{
			for (int i = 0; i < entries.Count; i++)
			{
				if (entries[i] is Action action) action();
				else entries[i].DynamicInvoke();
			}
		}
	}
}
