/*
 * Binary-workbook cell format that passes its three arguments unchanged to XlsxXf.
 */
namespace Stimulsoft.Base.Excel;

internal class XlsbXf : XlsxXf
{
    #region Constructor
    public XlsbXf(int id, int numFmtId, string applyNumberFormat) : base(id, numFmtId, applyNumberFormat)
    {
    }
    #endregion
}
