/*
 * Property over a Color that writes only red: Set reads the current color and keeps its green,
 * blue and alpha.
 */
using UnityEngine;
using System;

public class ColorRProperty : Property<Color>
{
    public ColorRProperty(string name, Type type) : base(name, type) { }

    public override void Set(object target, Color value)
    {
        var orgValue = Get(target);
        value.g = orgValue.g;
        value.b = orgValue.b;
        value.a = orgValue.a;
        
        base.Set(target, value);
    }
}
