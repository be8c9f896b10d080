using System;

namespace Stimulsoft.Base.Databases;

/// <summary>
/// Marks a property whose table field gets an index.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class StiTableIndexAttribute : Attribute
{
}
