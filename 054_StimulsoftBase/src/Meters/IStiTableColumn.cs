/*
 * Holds both a Visible flag and a visibility mode with an expression, plus summary type, total
 * flag, and separate summary and header alignments.
 */
using Stimulsoft.Base.Drawing;
namespace Stimulsoft.Base.Meters
{
    public interface IStiTableColumn
    {
        bool Visible { get; set; }
        bool ShowTotalSummary { get; set; }
        StiSummaryColumnType SummaryType { get; set; }
        StiTableColumnVisibility Visibility { get; set; }
        string VisibilityExpression { get; set; }
        StiHorAlignment SummaryAlignment { get; set; }
        StiHorAlignment HeaderAlignment { get; set; }
    }
}
