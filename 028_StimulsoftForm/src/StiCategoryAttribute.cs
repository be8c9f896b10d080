namespace Stimulsoft.Form;

/// <summary>
/// The category of the property grid in which a property of a form item stands.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class StiCategoryAttribute : Attribute
{
    public string Category { get; }

    public StiCategoryAttribute(string category)
    {
        Category = category;
    }
}
