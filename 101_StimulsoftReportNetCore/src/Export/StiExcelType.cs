/*
 * Excel variants numbered from one; an uninitialised value, zero, is undefined.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiExcelType
    {
        ExcelBinary = 1,
        ExcelXml = 2,
        Excel2007 = 3
    }
}
