using System;
using System.Reflection;

/// <summary>
/// Reads and writes the public property or field called name on objects of the given type.
/// </summary>
public class Property<T>
{
    protected readonly string name;

    PropertyInfo propertyInfo;

    FieldInfo fieldInfo;

    public Property(string name, Type type)
    {
        this.name = name;
        propertyInfo = type.GetProperty(name);
        if (propertyInfo == null) fieldInfo = type.GetField(name);
    }

    public virtual T Get(object target)
    {
        return (T)(propertyInfo != null ? propertyInfo.GetValue(target, null) : fieldInfo.GetValue(target));
    }

    public virtual void Set(object target, T value)
    {
        if (propertyInfo != null)
            propertyInfo.SetValue(target, value, null);
        else
            fieldInfo.SetValue(target, value);
    }
}
