/*
 * Binary-workbook number format that hands its id and format code unchanged to XlsxNumFmt.
 */
namespace Stimulsoft.Base.Excel;

internal class XlsbNumFmt : XlsxNumFmt
{
    #region Constructor
    public XlsbNumFmt(int id, string formatCode) : base(id, formatCode)
    {
    }
    #endregion
}
