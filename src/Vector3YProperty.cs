/*
 * Property over a Vector3 that writes only y: Set reads the current vector and keeps its x and z.
 */
using UnityEngine;
using System;

public class Vector3YProperty : Property<Vector3>
{
    public Vector3YProperty(string name, Type type) : base(name, type) { }

    public override void Set(object target, Vector3 value)
    {
        var orgValue = Get(target);
        value.x = orgValue.x;
        value.z = orgValue.z;
        
        base.Set(target, value);
    }
}
