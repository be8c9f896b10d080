/*
 * Total settings, a sort direction held as a string, an expand expression and a column count.
 */
namespace Stimulsoft.Base.Meters
{
    public interface IStiPivotColumn
    {
        bool ShowTotal { get; set; }
        string TotalLabel { get; set; }
        string StrSortDirection { get; set; }
        string ExpandExpression { get; set; }
        int ColumnsCount { get; set; }
    }
}
