// Replaces NGUI's BetterList: a growable array whose buffer and size are read directly.
using System;
using System.Collections.Generic;

public class BetterList<T>
{
    public T[] buffer = new T[0];
    public int size;

    public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

    public IEnumerator<T> GetEnumerator() { for (int i = 0; i < size; ++i) yield return buffer[i]; }

    public void Add(T item)
    {
        if (size == buffer.Length) Array.Resize(ref buffer, Math.Max(8, size * 2));
        buffer[size++] = item;
    }
    public int IndexOf(T item)
    {
        for (int i = 0; i < size; ++i) if (EqualityComparer<T>.Default.Equals(buffer[i], item)) return i;
        return -1;
    }
    public bool Contains(T item) { return IndexOf(item) >= 0; }
    public bool Remove(T item)
    {
        int i = IndexOf(item);
        if (i < 0) return false;
        RemoveAt(i);
        return true;
    }
    public void RemoveAt(int index)
    {
        if (index < 0 || index >= size) return;
        --size;
        Array.Copy(buffer, index + 1, buffer, index, size - index);
        buffer[size] = default(T);
    }
    /// <summary>
    /// Returns a new copy and leaves buffer as it is, while NGUI trims buffer to size and hands
    /// back that same array.
    /// </summary>
    public T[] ToArray() { T[] r = new T[size]; Array.Copy(buffer, r, size); return r; }
}
