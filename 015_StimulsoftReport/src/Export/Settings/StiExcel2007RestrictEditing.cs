namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Whether the sheets of an Excel export are protected: not, all cells but those of the
    /// editable texts, or all cells.
    /// </summary>
    public enum StiExcel2007RestrictEditing
    {
        No = 1,
        ExceptEditableFields = 2,
        Yes = 3
    }
}
