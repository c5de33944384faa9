/*
 * An ObservableProperty of float as a concrete class; both constructors pass straight to the base.
 */
using System;
using UnityEngine;

[Serializable]
public class FloatObservableProperty : ObservableProperty<float>
{
    public FloatObservableProperty()
    {
    }

    public FloatObservableProperty(float value, string name = "", bool global = true) : base(value, name, global)
    {
    }
}
