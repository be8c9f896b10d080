namespace Stimulsoft.Report.NetCore.Export
{
    /// <summary>
    /// The settings of the Excel export that the client sends (filled from its JSON by StiNetCoreViewer.GetExportSettings).
    /// </summary>
    public class StiExcelExportSettings : StiPageRangeExportSettings
    {
        #region Methods

        public override StiExportFormat GetExportFormat()
        {
            return StiExportFormat.Excel2007;
        }

        #endregion

        #region Properties

        public StiExcelType ExcelType { get; set; } = StiExcelType.Excel2007;

        public StiDataExportMode DataExportMode { get; set; } = StiDataExportMode.AllBands;

        public StiExcel2007RestrictEditing RestrictEditing { get; set; } = StiExcel2007RestrictEditing.No;

        public bool ExportObjectFormatting { get; set; } = true;

        public bool ExportEachPageToSheet { get; set; }

        public bool ExportPageBreaks { get; set; }

        public bool UseOnePageHeaderAndFooter { get; set; }

        public float ImageResolution { get; set; } = 100;

        public float ImageQuality { get; set; } = 0.75f;

        #endregion
    }
}
