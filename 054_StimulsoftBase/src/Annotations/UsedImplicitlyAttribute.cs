using System;

namespace Stimulsoft.Base.Annotations
{
    /// <summary>
    /// Marks a member that is used without being named in code (by reflection or by the serializer).
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
