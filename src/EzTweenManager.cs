using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the tweens: created on first use, kept across scene loads, and advances every running
/// tween each frame, dropping those that complete.
/// </summary>
public class EzTweenManager : MonoBehaviour
{
    static EzTweenManager _instance;

    readonly List<EzAbstractTween> tweens = new List<EzAbstractTween>();

    static EzTweenManager instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject("EzTweenManager");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<EzTweenManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Creates a tween of target and starts it.
    /// </summary>
    public static EzTween To(object target, float duration, EzTweenConfig config)
    {
        var tween = new EzTween(target, duration, config);
        AddTween(tween);
        return tween;
    }

    public static void AddTween(EzAbstractTween tween)
    {
        if (!instance.tweens.Contains(tween)) instance.tweens.Add(tween);
    }

    void Update()
    {
        // A copy, since a completion callback may add or restart tweens.
        foreach (var tween in tweens.ToArray())
        {
            if (tween.Update(Time.deltaTime)) tweens.Remove(tween);
        }
    }
}
