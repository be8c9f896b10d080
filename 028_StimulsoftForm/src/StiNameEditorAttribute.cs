namespace Stimulsoft.Form;

/// <summary>
/// Edits a name property in the property grid with the name editor of the given kind of names.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class StiNameEditorAttribute : Attribute
{
    public StiNameTypes NameType { get; }

    public StiNameEditorAttribute(StiNameTypes nameType)
    {
        NameType = nameType;
    }
}
