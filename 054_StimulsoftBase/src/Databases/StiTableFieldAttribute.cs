using System;

namespace Stimulsoft.Base.Databases;

/// <summary>
/// Marks a property that is stored as a table field even when it has no setter.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class StiTableFieldAttribute : Attribute
{
}
