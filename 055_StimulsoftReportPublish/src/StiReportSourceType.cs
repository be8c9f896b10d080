namespace Stimulsoft.Report.Publish
{
    /// <summary>
    /// Where the published application loads the report from.
    /// </summary>
    public enum StiReportSourceType
    {
        File,
        String,
        Hyperlink,
        Stream,
        ByteArray,
        Resource,
        Assembly,
        Class
    }
}
