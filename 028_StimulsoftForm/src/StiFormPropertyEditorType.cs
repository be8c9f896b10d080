namespace Stimulsoft.Form;

/// <summary>
/// The editors of the property grid that form item properties ask for.
/// </summary>
public enum StiFormPropertyEditorType
{
    EnumComboBox,
    ItemList,
    MultilineTextEditor,
    MultilineTextWithErrors
}
