// Stand-in for the Odin Inspector attributes (plain C# replacement, not Sirenix): editor layout hints, unused at run time.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.All)]
    public class HorizontalGroupAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class InlinePropertyAttribute : Attribute
    {
        public int LabelWidth;
    }
}
