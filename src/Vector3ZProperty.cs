/*
 * Property over a Vector3 that writes only z: Set reads the current vector and keeps its x and y.
 */
using UnityEngine;
using System;

public class Vector3ZProperty : Property<Vector3>
{
    public Vector3ZProperty(string name, Type type) : base(name, type) { }

    public override void Set(object target, Vector3 value)
    {
        var orgValue = Get(target);
        value.x = orgValue.x;
        value.y = orgValue.y;
        
        base.Set(target, value);
    }
}
