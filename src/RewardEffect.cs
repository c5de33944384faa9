using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// One piece of a reward that flies to its target, hands its amount on arrival and goes away.
/// </summary>
public class RewardEffect<T> : MonoBehaviour
{
    public float duration = 0.6f;

    public void Fly(Vector3 target, float delay, T amount, Action<T> onArrive)
    {
        transform.DOMove(target, duration).SetDelay(delay).SetEase(Ease.InQuad).OnComplete(() =>
        {
            onArrive(amount);
            Destroy(gameObject);
        });
    }
}
