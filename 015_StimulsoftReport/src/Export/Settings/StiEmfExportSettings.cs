namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to EMF images.
    /// </summary>
    public class StiEmfExportSettings : StiImageExportSettings
    {
        public StiEmfExportSettings()
            : base(StiImageType.Emf)
        {
        }
    }
}
