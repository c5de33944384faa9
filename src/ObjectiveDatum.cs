/*
 * Tracks progress toward count more than a global value's reading at the last Reset. The start is
 * kept in prefs under name + "Init", the current value is read from the int or double registry,
 * and the progress fraction and completed flag are worked out again each time that global changes.
 * Bind sets all of this up. Every member except current calls it, directly or through init.
 */
using System;
using UnityEngine;

/// <summary>
/// An objective over a global value: reach init + count, where init is the value saved at the last Reset.
/// </summary>
[Serializable]
public class ObjectiveDatum : IObjective
{
    public string name;
    public string desc;
    public string globalName;
    public NumberType numberType;
    public double count;

    private DoublePersistentProperty initValue;
    private ObservableProperty<bool> _completed;
    private ObservableProperty<float> _progress;

    public IObjective objective { get { return this; } }

    public double init { get { Bind(); return initValue.Value; } }

    public double current
    {
        get
        {
            // A name with no registered property reads as 0.
            return numberType == NumberType.Integer ? ObservableProperty<int>.GetValue(globalName) : ObservableProperty<double>.GetValue(globalName);
        }
    }

    public double target { get { return init + count; } }

    public ObservableProperty<bool> completed { get { Bind(); return _completed; } }

    ObservableProperty<float> IObjective.progress { get { Bind(); return _progress; } }

    /// <summary>
    /// The progress text, e.g. "3/5".
    /// </summary>
    public string progress
    {
        // The value is kept between 0 and count; e.g. init 10, current 13 and count 5 show "3/5".
        get { return Digit.Format(Math.Min(Math.Max(current - init, 0), count)) + "/" + Digit.Format(count); }
    }

    public void Reset()
    {
        Bind();
        // The new start is the value now, so progress falls to 0 and completed turns false, unless
        // count is 0 or less.
        initValue.Value = current;
        UpdateValue();
    }

    // Created on first use: the global value must be registered by then.
    private void Bind()
    {
        if (initValue != null) return;
        initValue = new DoublePersistentProperty(name + "Init", 0, false);
        _completed = new ObservableProperty<bool>();
        _progress = new ObservableProperty<float>();
        if (numberType == NumberType.Integer)
            ObservableProperty<int>.GetGlobal(globalName).AddObserver(value => UpdateValue());
        else
            ObservableProperty<double>.GetGlobal(globalName).AddObserver(value => UpdateValue());
        UpdateValue();
    }

    private void UpdateValue()
    {
        // A count of 0 or less counts as full progress; e.g. init 10, current 13 and count 5 give
        // 0.6.
        _progress.Value = count > 0 ? Mathf.Clamp01((float)((current - init) / count)) : 1f;
        _completed.Value = current >= target;
    }
}
