/// <summary>
/// Minimal mutable generic tuples: Pair holds two values and Triple three, read and written through
/// _0, _1 and _2. Gaussian.derive uses Triple to carry a parent distribution with its mean and std
/// weights.
/// </summary>
public class Pair<T, U>
{
    public Pair()
    {
    }
    public Pair(T first, U second)
    {
        this._0 = first;
        this._1 = second;
    }
    T item0;
    U item1;
    public T _0
    {
        get { return item0; }
        set { item0 = value; }
    }
    public U _1
    {
        get { return item1; }
        set { item1 = value; }
    }
}

public class Triple<T, U, V>
{
    public Triple()
    {
    }
    public Triple(T first, U second, V third)
    {
        this._0 = first;
        this._1 = second;
        this._2 = third;
    }
    T item0;
    U item1;
    V item2;
    public T _0
    {
        get { return item0; }
        set { item0 = value; }
    }
    public U _1
    {
        get { return item1; }
        set { item1 = value; }
    }
    public V _2
    {
        get { return item2; }
        set { item2 = value; }
    }
}
