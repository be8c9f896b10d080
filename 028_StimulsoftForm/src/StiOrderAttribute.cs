namespace Stimulsoft.Form;

/// <summary>
/// The place of a property of a form item within its category.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class StiOrderAttribute : Attribute
{
    public int Order { get; }

    public StiOrderAttribute(int order)
    {
        Order = order;
    }
}
