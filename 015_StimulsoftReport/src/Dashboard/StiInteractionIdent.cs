namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Kind of element that an interaction belongs to; it selects the interaction's available actions.
    /// </summary>
    public enum StiInteractionIdent
    {
        Image,

        Map,

        Progress,

        Shape,

        TableColumn,

        Cards,

        PivotTable,

        PivotNode,

        PivotSummaryCell,

        Filter,

        Layout,

        Table,

        Chart,

        Indicator,

        Text,

        Gauge
    }
}
