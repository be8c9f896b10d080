namespace Stimulsoft.Form;

/// <summary>
/// The localization key of the label shown for a property of a form item.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class StiLabelAttribute : Attribute
{
    public string Key { get; }

    public StiLabelAttribute(string key)
    {
        Key = key;
    }
}
