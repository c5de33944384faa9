// Stand-in for the Beebyte Obfuscator attributes (plain C# replacement, not Beebyte): markers that keep names from renaming; nothing is obfuscated here.
using System;

namespace Beebyte.Obfuscator
{
    [AttributeUsage(AttributeTargets.All)]
    public class SkipAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class SkipRenameAttribute : Attribute
    {
    }
}
