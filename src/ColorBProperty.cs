/*
 * Property over a Color that writes only blue: Set reads the current color and keeps its red,
 * green and alpha.
 */
using UnityEngine;
using System;

public class ColorBProperty : Property<Color>
{
    public ColorBProperty(string name, Type type) : base(name, type) { }

    public override void Set(object target, Color value)
    {
        var orgValue = Get(target);
        value.r = orgValue.r;
        value.g = orgValue.g;
        value.a = orgValue.a;
        
        base.Set(target, value);
    }
}
