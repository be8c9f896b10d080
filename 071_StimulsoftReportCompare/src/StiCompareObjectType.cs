namespace Stimulsoft.Report.Compare
{
    /// <summary>
    /// Kind of report element that a compare result refers to.
    /// </summary>
    public enum StiCompareObjectType
    {
        Report,
        Page,
        Component,
        Database,
        DataSource,
        DataColumn,
        DataRelation,
        BusinessObject,
        Variable,
        Style
    }
}
