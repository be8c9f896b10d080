namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Whether a Word document is protected: not, all but the editable texts, or read-only.
    /// </summary>
    public enum StiWord2007RestrictEditing
    {
        No = 1,
        ExceptEditableFields = 2,
        Yes = 3
    }
}
