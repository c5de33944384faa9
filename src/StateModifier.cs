/*
 * Serializable modifier holding a kind, an amount and a sort order, and comparing two modifiers by
 * that order.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class StateModifier : IComparer<StateModifier>
{
    public enum Type
    {
        Add, PercentAdd, PercentMul
    }
    
    public Type type;
    public float value;
    public int order;

    /// <summary>
    /// The default order is the enum index: Add 0, PercentAdd 1, PercentMul 2.
    /// </summary>
    public StateModifier(Type type, float value) : this(type, value, (int)type) { }

    public StateModifier(Type type, float value, int order)
    {
        this.type = type;
        this.value = value;
        this.order = order;
    }

    /// <summary>
    /// Orders 0 and 2 give -2, so sorting puts lower orders first.
    /// </summary>
    public int Compare(StateModifier x, StateModifier y)
    {
        return x.order - y.order;
    }
}
