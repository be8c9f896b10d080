namespace Stimulsoft.Report.NetCore.Export
{
    /// <summary>
    /// The settings of the Word export that the client sends (filled from its JSON by StiNetCoreViewer.GetExportSettings).
    /// </summary>
    public class StiWord2007ExportSettings : StiPageRangeExportSettings
    {
        #region Methods

        public override StiExportFormat GetExportFormat()
        {
            return StiExportFormat.Word2007;
        }

        #endregion

        #region Properties

        public StiWord2007RestrictEditing RestrictEditing { get; set; } = StiWord2007RestrictEditing.No;

        public bool UsePageHeadersAndFooters { get; set; }

        public bool RemoveEmptySpaceAtBottom { get; set; } = true;

        public float ImageResolution { get; set; } = 100;

        public float ImageQuality { get; set; } = 0.75f;

        #endregion
    }
}
