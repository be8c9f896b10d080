namespace Stimulsoft.Base.Excel;

/// <summary>
/// A cell format record of the workbook styles: its id, the id of its number format and whether
/// that number format applies ("1" or "true").
/// </summary>
internal class XlsxXf
{
    #region Properties
    public int Id { get; set; }

    public int NumFmtId { get; set; }

    public bool ApplyNumberFormat { get; set; }
    #endregion

    #region Constructor
    public XlsxXf(int id, int numFmtId, string applyNumberFormat)
    {
        this.Id = id;
        this.NumFmtId = numFmtId;
        this.ApplyNumberFormat = applyNumberFormat != null && (applyNumberFormat == "1" || applyNumberFormat.ToLowerInvariant() == "true");
    }
    #endregion
}
