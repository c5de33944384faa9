/*
 * Setting targetValue restarts a linear blend from the current fill. Update advances it each frame
 * by scaled deltaTime and, once it is done, goes idle and fires the event once. SetValue jumps
 * straight to a value, stops any blend and fires nothing.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// An image whose fill moves to targetValue over duration; onValueChanged tells when it gets there.
/// </summary>
public class ProgressImage : Image
{
    [Serializable]
    public class ValueChangedEvent : UnityEvent<float>
    {
    }

    public float duration = 0.5f;
    public ValueChangedEvent onValueChanged = new ValueChangedEvent();

    private float startValue;
    private float _targetValue;
    /// <summary>
    /// Seconds since the blend began; any negative value means idle, and Update then returns at
    /// once.
    /// </summary>
    private float time = -1f;

    public float targetValue
    {
        get { return _targetValue; }
        set
        {
            // Starting from the current fill lets a retarget in mid-blend carry on from where the
            // fill is, with no jump.
            startValue = fillAmount;
            _targetValue = value;
            time = 0f;
        }
    }

    public void SetValue(float value)
    {
        fillAmount = _targetValue = value;
        time = -1f;
    }

    private void Update()
    {
        if (time < 0f)
            return;
        time += Time.deltaTime;
        // A duration of zero or less finishes on the first frame; with duration 0.5 and time 0.25,
        // t is 0.5 and the fill sits halfway.
        float t = duration > 0f ? Mathf.Clamp01(time / duration) : 1f;
        fillAmount = Mathf.Lerp(startValue, _targetValue, t);
        if (t >= 1f)
        {
            time = -1f;
            onValueChanged.Invoke(_targetValue);
        }
    }
}
