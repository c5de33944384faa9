/*
 * An ObservableProperty of bool whose constructors pass value, name and global to the base.
 */
using System;
using UnityEngine;

[Serializable]
public class BoolObservableProperty : ObservableProperty<bool>
{
    public BoolObservableProperty()
    {
    }

    public BoolObservableProperty(bool value, string name = "", bool global = true) : base(value, name, global)
    {
    }
}
