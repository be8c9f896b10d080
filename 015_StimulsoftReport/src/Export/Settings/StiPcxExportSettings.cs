namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to PCX images.
    /// </summary>
    public class StiPcxExportSettings : StiImageExportSettings
    {
        public StiPcxExportSettings()
            : base(StiImageType.Pcx)
        {
        }
    }
}
