namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to Excel 2007 and later (xlsx).
    /// </summary>
    public class StiExcel2007ExportSettings : StiExcelExportSettings
    {
        public StiExcel2007ExportSettings() : base(StiExcelType.Excel2007)
        {
        }
    }
}
