namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to MHT (a web archive).
    /// </summary>
    public class StiMhtExportSettings : StiHtmlExportSettings
    {
        public StiMhtExportSettings()
            : base(StiHtmlType.Mht)
        {
        }
    }
}
