// Stand-in for NGUI's BetterList (a plain growable list with a public size).
using System.Collections.Generic;

public class BetterList<T>
{
	T[] buffer;
	public int size = 0;

	public T this[int i]
	{
		get { return buffer[i]; }
	}

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; i++) yield return buffer[i];
	}

	public void Add(T item)
	{
		if (buffer == null) buffer = new T[8];
		else if (size == buffer.Length) System.Array.Resize(ref buffer, size * 2);
		buffer[size++] = item;
	}
}
