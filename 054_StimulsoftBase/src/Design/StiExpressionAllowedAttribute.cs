using System;

namespace Stimulsoft.Base.Design
{
    /// <summary>
    /// Marks a property whose value may be given by an expression in the designer.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class StiExpressionAllowedAttribute : Attribute
    {
    }
}
