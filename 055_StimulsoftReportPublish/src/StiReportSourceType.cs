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
        Class,
        /// <summary>
        /// The report packed into a string in the code.
        /// </summary>
        PackedString,
        /// <summary>
        /// A rendered report (document) file, or the document or report saved in the code.
        /// </summary>
        DocumentFile,
        ReportSnapshot,
        DocumentSnapshot
    }
}
