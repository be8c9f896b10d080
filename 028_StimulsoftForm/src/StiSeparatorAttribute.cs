namespace Stimulsoft.Form;

/// <summary>
/// Draws a separator line in the property grid before the property.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class StiSeparatorAttribute : Attribute
{
}
