/*
 * Same totals, string sort direction and expand expression as IStiPivotColumn, but counts rows.
 */
namespace Stimulsoft.Base.Meters
{
    public interface IStiPivotRow
    {
        bool ShowTotal { get; set; }
        string TotalLabel { get; set; }
        string StrSortDirection { get; set; }
        string ExpandExpression { get; set; }
        int RowsCount { get; set; }
    }
}
