namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Describes the expression which gives the name of the Excel sheet that a page is exported to.
    /// </summary>
    public class StiExcelSheetExpression : StiExpression
    {
    }
}
