using System;

namespace Stimulsoft.Base.Databases;

/// <summary>
/// Marks a property that is never stored as a table field.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class StiIgnoreTableFieldAttribute : Attribute
{
}
