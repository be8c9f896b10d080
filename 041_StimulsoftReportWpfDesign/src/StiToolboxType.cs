namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Describes the standard type of the report toolbox.
    /// </summary>
    public enum StiToolboxType
    {
        /// <summary>
        /// Reports and reports pages and not basing on reports without reports.
        /// </summary>
        None,
        /// <summary>
        /// Reports pages.
        /// </summary>
        Page,
        /// <summary>
        /// All Reports.
        /// </summary>
        Form
    }
}
