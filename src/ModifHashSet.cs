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
	/// Remove also records into newHashSet, the same as Add.
	/// </summary>
	public void Remove(T elem)
	{
		newHashSet.Add(elem);
	}
}
