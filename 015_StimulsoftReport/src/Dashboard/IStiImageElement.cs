namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The image element of a dashboard.
    /// </summary>
    public interface IStiImageElement : IStiElement
    {
        /// <summary>
        /// The hyperlink of the image: a resource, variable, data column or file of the report, or a web address
        /// (see StiHyperlinkProcessor).
        /// </summary>
        string ImageHyperlink { get; set; }
    }
}
