namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a check box of a report form.
    /// </summary>
    public interface IStiCheckBoxControl : IStiReportControl
    {
        bool Checked { get; set; }

        string Text { get; set; }

        /// <summary>
        /// The expression (a data column) whose value checks the box.
        /// </summary>
        string CheckedBinding { get; set; }
    }
}
