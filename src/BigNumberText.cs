/*
 * Counts the shown text towards a new number rather than jumping to it. Setting targetValue starts
 * a count from the value on screen, and Update steps it linearly each frame. SetValue shows a
 * number at once and cancels any count.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A text showing a big number (Digit.Format) that counts to targetValue over duration.
/// </summary>
public class BigNumberText : Text
{
    public float duration = 0.5f;

    private double value;
    private double startValue;
    private double _targetValue;
    /// <summary>
    /// Below zero means no count is running, so Update does nothing.
    /// </summary>
    private float time = -1f;

    public double targetValue
    {
        get { return _targetValue; }
        set
        {
            // Starting from the shown value lets a new target set mid-count carry on from where
            // the text is.
            startValue = this.value;
            _targetValue = value;
            time = 0f;
        }
    }

    public void SetValue(double value)
    {
        _targetValue = value;
        time = -1f;
        Show(value);
    }

    private void Show(double value)
    {
        this.value = value;
        text = Digit.Format(value, 3);
    }

    private void Update()
    {
        if (time < 0f)
            return;
        time += Time.deltaTime;
        // With duration 0.5, 0.25 seconds into a count from 0 to 1000 gives t 0.5 and shows 500. A
        // duration of 0 or less jumps straight to the target.
        float t = duration > 0f ? Mathf.Clamp01(time / duration) : 1f;
        Show(startValue + (_targetValue - startValue) * t);
        if (t >= 1f)
            time = -1f;
    }
}
