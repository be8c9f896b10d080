namespace Stimulsoft.Form;

/// <summary>
/// The editor with which the property grid edits a property of a form item.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class StiPropertyEditorAttribute : Attribute
{
    public StiFormPropertyEditorType EditorType { get; }

    public StiPropertyEditorAttribute(StiFormPropertyEditorType editorType)
    {
        EditorType = editorType;
    }
}
