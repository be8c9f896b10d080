/*
 * Binary-workbook dimension that adds nothing to XlsxDimension and passes an empty string to its
 * base.
 */
namespace Stimulsoft.Base.Excel;

internal class XlsbDimension : XlsxDimension
{
    #region Constructor
    public XlsbDimension() : base(string.Empty)
    {
    }
    #endregion
}
