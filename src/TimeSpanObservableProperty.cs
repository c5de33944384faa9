/*
 * An observable property holding a TimeSpan, passing its starting value, name and global flag to
 * the base.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeSpanObservableProperty : ObservableProperty<TimeSpan>
{
    public TimeSpanObservableProperty()
    {
    }

    public TimeSpanObservableProperty(TimeSpan value, string name = "", bool global = true) : base(value, name, global)
    {
    }
}
