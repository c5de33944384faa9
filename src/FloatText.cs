/*
 * Shows a number that counts from the shown value to a new one. Setting targetValue starts a run
 * that Update moves forward by frame time, while SetValue jumps to the value at once and stops any
 * run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A text showing a float that counts to targetValue over duration, written by formatter.
/// </summary>
public class FloatText : Text
{
    public float duration = 0.5f;
    public Func<float, string> formatter;

    private float value;
    private float startValue;
    private float _targetValue;
    /// <summary>
    /// Below zero means no count is running, and Update does nothing.
    /// </summary>
    private float time = -1f;

    public float targetValue
    {
        get { return _targetValue; }
        set
        {
            // The run starts from the value shown now, so a new target set mid-count goes on
            // without a jump.
            startValue = this.value;
            _targetValue = value;
            time = 0f;
        }
    }

    public void SetValue(float value)
    {
        _targetValue = value;
        time = -1f;
        Show(value);
    }

    private void Show(float value)
    {
        this.value = value;
        text = formatter != null ? formatter(value) : value.ToString("0.#");
    }

    private void Update()
    {
        if (time < 0f)
            return;
        time += Time.deltaTime;
        // A zero duration ends on the first frame; e.g. with duration 0.5 and time 0.25, t is 0.5,
        // halfway.
        float t = duration > 0f ? Mathf.Clamp01(time / duration) : 1f;
        Show(Mathf.Lerp(startValue, _targetValue, t));
        if (t >= 1f)
            time = -1f;
    }
}
