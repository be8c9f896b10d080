/*
 * Numbered one to three, so a default zero value matches none.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiExcel2007RestrictEditing
    {
        No = 1,
        ExceptEditableFields = 2,
        Yes = 3
    }
}
