namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The file format of an Excel export: the binary workbook of Excel 97 to 2003 (xls), the XML
    /// spreadsheet of Excel 2003, or the Office Open XML workbook of Excel 2007 and later (xlsx).
    /// </summary>
    public enum StiExcelType
    {
        ExcelBinary = 1,
        ExcelXml = 2,
        Excel2007 = 3
    }
}
