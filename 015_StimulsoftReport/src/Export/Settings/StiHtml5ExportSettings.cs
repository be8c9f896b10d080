namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to HTML5.
    /// </summary>
    public class StiHtml5ExportSettings : StiHtmlExportSettings
    {
        public StiHtml5ExportSettings()
            : base(StiHtmlType.Html5)
        {
        }
    }
}
