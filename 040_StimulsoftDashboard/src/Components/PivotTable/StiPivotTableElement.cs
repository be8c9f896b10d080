using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.PivotTable
{
    /// <summary>
    /// The pivot table element.
    /// </summary>
    public class StiPivotTableElement : StiElement, IStiPivotTableElement
    {
    }
}
