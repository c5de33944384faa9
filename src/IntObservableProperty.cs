/*
 * An ObservableProperty of int as a concrete class; both constructors pass straight to the base.
 */
using System;
using UnityEngine;

[Serializable]
public class IntObservableProperty : ObservableProperty<int>
{
    public IntObservableProperty()
    {
    }

    public IntObservableProperty(int value, string name = "", bool global = true) : base(value, name, global)
    {
    }
}
