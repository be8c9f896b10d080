namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// An item (a column) whose values have a kind of format, which the exports of the dashboards give
    /// to the cells they write.
    /// </summary>
    public interface IStiDataFormat
    {
        StiDataFormatKind GetDataFormat();
    }
}
