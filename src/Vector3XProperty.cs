/*
 * Property over a Vector3 that writes only x: Set reads the current vector and keeps its y and z.
 */
using UnityEngine;
using System;

public class Vector3XProperty : Property<Vector3>
{
    public Vector3XProperty(string name, Type type) : base(name, type) { }

    public override void Set(object target, Vector3 value)
    {
        var orgValue = Get(target);
        value.y = orgValue.y;
        value.z = orgValue.z;
        
        base.Set(target, value);
    }
}
