namespace Stimulsoft.Base.Excel;

/// <summary>
/// A number format of the workbook styles: its id and format code.
/// </summary>
internal class XlsxNumFmt
{
    #region Properties
    public int Id { get; set; }

    public string FormatCode { get; set; }
    #endregion

    #region Constructor
    public XlsxNumFmt(int id, string formatCode)
    {
        this.Id = id;
        this.FormatCode = formatCode;
    }
    #endregion
}
