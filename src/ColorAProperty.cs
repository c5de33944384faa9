/*
 * Property over a Color that writes only alpha: Set reads the current color and keeps its red,
 * green and blue.
 */
using UnityEngine;
using System;

public class ColorAProperty : Property<Color>
{
    public ColorAProperty(string name, Type type) : base(name, type) { }

    public override void Set(object target, Color value)
    {
        var orgValue = Get(target);
        value.r = orgValue.r;
        value.g = orgValue.g;
        value.b = orgValue.b;
        
        base.Set(target, value);
    }
}
