using UnityEngine;

/// <summary>
/// Base of the tween demos: buttons that control the demo's tween.
/// </summary>
public class BaseDemoGUI : MonoBehaviour
{
    protected EzAbstractTween _tween;

    protected virtual void OnGUI()
    {
        if (_tween == null) return;

        if (GUILayout.Button("Play")) _tween.Play();
        if (GUILayout.Button("Pause")) _tween.Pause();
        if (GUILayout.Button("Reverse")) _tween.Reverse();
        if (GUILayout.Button("Restart")) _tween.Restart();
        if (GUILayout.Button("Complete")) _tween.Complete();
    }
}
