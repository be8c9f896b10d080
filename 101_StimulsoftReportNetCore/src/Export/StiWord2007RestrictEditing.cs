/*
 * Numbered one to three, matching StiExcel2007RestrictEditing member for member.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiWord2007RestrictEditing
    {
        No = 1,
        ExceptEditableFields = 2,
        Yes = 3
    }
}
