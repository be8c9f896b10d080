namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Kind of a condition of a pivot table element: a filter of its values or its top N.
    /// </summary>
    public enum StiPivotTableConditionType
    {
        Filter,

        TopN
    }
}
