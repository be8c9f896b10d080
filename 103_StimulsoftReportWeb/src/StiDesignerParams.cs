namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The parameters of a request of a web designer.
    /// </summary>
    public class StiDesignerParams
    {
        /// <summary>
        /// The template is saved under another name ("Save As"): the designer raises SaveReportAs.
        /// </summary>
        public bool IsSaveAs { get; set; }
    }
}
