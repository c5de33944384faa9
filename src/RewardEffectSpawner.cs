using System;
using UnityEngine;

/// <summary>
/// Splits a total into pieces of perEffect (the last one takes the rest) and flies one effect per
/// piece from one point to another, one interval apart.
/// </summary>
public class RewardEffectSpawner<T> : MonoBehaviour
{
    public RewardEffect<T> effectPrefab;
    public Transform from;
    public Transform to;
    public float interval = 0.05f;

    public void Spawn(T total, T perEffect, Action<T> onArrive)
    {
        NumericOperation<T> op = NumericOperation<T>.Default;
        double per = op.ToDouble(perEffect);
        int count = per > 0 ? Math.Max(1, (int)Math.Ceiling(op.ToDouble(total) / per - 1e-9)) : 1;
        T rest = total;
        for (int i = 0; i < count; i++)
        {
            T amount = i < count - 1 ? perEffect : rest;
            rest = op.Diff(rest, perEffect);
            RewardEffect<T> effect = Instantiate(effectPrefab, from.position, Quaternion.identity);
            effect.transform.SetParent(transform, true);
            effect.Fly(to.position, i * interval, amount, onArrive);
        }
    }
}
