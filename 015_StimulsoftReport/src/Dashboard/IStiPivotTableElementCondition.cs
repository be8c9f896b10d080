namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// A formatting rule of a pivot table element.
    /// </summary>
    public interface IStiPivotTableElementCondition
    {
    }
}
