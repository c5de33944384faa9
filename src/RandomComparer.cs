using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomComparer<T> : IComparer<T>
{
    private readonly Dictionary<T, float> keys = new Dictionary<T, float>();
    
    /// <summary>
    /// Orders by a random key that each item gets on first sight, so a sort sees one consistent, uniform order.
    /// A new comparer gives a new order.
    /// </summary>
    public int Compare(T x, T y)
    {
        return Key(x).CompareTo(Key(y));
    }

    private float Key(T item)
    {
        float key;
        if (!keys.TryGetValue(item, out key)) keys[item] = key = Random.value;
        return key;
    }
}
