namespace Stimulsoft.Report.NetCore.Export
{
    /// <summary>
    /// The settings of the data exports (CSV and the other data formats) that the client sends (filled from its JSON by StiNetCoreViewer.GetExportSettings).
    /// </summary>
    public class StiDataExportSettings : StiPageRangeExportSettings
    {
        #region Methods

        public override StiExportFormat GetExportFormat()
        {
            return StiExportFormat.Csv;
        }

        #endregion

        #region Properties

        public StiDataType DataType { get; set; } = StiDataType.Csv;

        public StiDataExportMode DataExportMode { get; set; } = StiDataExportMode.Data;

        public string Separator { get; set; } = ";";

        public bool SkipColumnHeaders { get; set; }

        #endregion
    }
}
