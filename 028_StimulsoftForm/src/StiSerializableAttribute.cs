namespace Stimulsoft.Form;

/// <summary>
/// Marks a property of a form item that is saved with the form and shown in the property grid.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class StiSerializableAttribute : Attribute
{
}
