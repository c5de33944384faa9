using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomComparer<T> : IComparer<T>
{
    private static readonly int[] vs = new [] { -1, 0, +1 };
    
    /// <summary>
    /// Ignores both arguments and returns -1, 0 or +1 at random.
    /// </summary>
    public int Compare(T x, T y)
    {
        return vs[Random.Range(0, vs.Length)];
    }
}
