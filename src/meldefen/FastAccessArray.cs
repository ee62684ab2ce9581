namespace meldefen
{
	/// <summary>
	/// A growing array read by index without bounds or version checks beyond the array's own.
	/// </summary>
	public class FastAccessArray<T>
	{
		private T[] items;
		private int count;

		public FastAccessArray(int capacity)
		{
			items = new T[capacity > 0 ? capacity : 4];
		}

		public T this[int index] => items[index];

		/// <summary>
		/// Appends the item; index is where it went.
		/// </summary>
		public void Add(T item, out int index)
		{
			if (count == items.Length) System.Array.Resize(ref items, items.Length * 2);
			index = count;
			items[count++] = item;
		}
	}
}
