using System.Collections.Generic;

public class ModifHashSet<T>
{
	public HashSet<T> hashSet;
	public HashSet<T> newHashSet;
	public ModifHashSet()
	{
		hashSet = new HashSet<T>();
		newHashSet = new HashSet<T>();
	}

	public void Add(T elem)
	{
		newHashSet.Add(elem);
	}

	/// <summary>
	/// Remove takes the element out of both hashSet and newHashSet.
	/// </summary>
	public void Remove(T elem)
	{
		hashSet.Remove(elem);
		newHashSet.Remove(elem);
	}
}
