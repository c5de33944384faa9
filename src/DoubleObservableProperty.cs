/*
 * An ObservableProperty of double whose constructors hand value, name and global to the base
 * unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class DoubleObservableProperty : ObservableProperty<double>
{
    public DoubleObservableProperty()
    {
    }

    public DoubleObservableProperty(double value, string name = "", bool global = true) : base(value, name, global)
    {
    }
}
