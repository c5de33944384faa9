/*
 * Property over a Color that writes only green: Set reads the current color and keeps its red,
 * blue and alpha.
 */
using UnityEngine;
using System;

public class ColorGProperty : Property<Color>
{
    public ColorGProperty(string name, Type type) : base(name, type) { }

    public override void Set(object target, Color value)
    {
        var orgValue = Get(target);
        value.r = orgValue.r;
        value.b = orgValue.b;
        value.a = orgValue.a;
        
        base.Set(target, value);
    }
}
