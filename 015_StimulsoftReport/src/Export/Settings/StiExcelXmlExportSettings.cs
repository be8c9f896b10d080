namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to the XML spreadsheet of Excel 2003.
    /// </summary>
    public class StiExcelXmlExportSettings : StiExcelExportSettings
    {
        public StiExcelXmlExportSettings() : base(StiExcelType.ExcelXml)
        {
        }
    }
}
