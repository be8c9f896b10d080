namespace Stimulsoft.Base.Excel;

/// <summary>
/// The used range of a worksheet, read from a reference such as "A1:C10" (or "B2" for one cell).
/// Rows and columns are 1-based; an empty reference leaves all of them 0.
/// </summary>
internal class XlsxDimension
{
    #region Properties
    public int FirstRow { get; set; }

    public int LastRow { get; set; }

    public int FirstCol { get; set; }

    public int LastCol { get; set; }

    public bool IsRange { get; set; }
    #endregion

    #region Methods
    public void ParseDimensions(string value)
    {
        if (string.IsNullOrEmpty(value))
            return;

        var parts = value.Split(':');

        XlsxDim(parts[0], out var col, out var row);
        FirstCol = col;
        FirstRow = row;

        if (parts.Length == 1)
        {
            LastCol = FirstCol;
            LastRow = FirstRow;
        }
        else
        {
            XlsxDim(parts[1], out col, out row);
            LastCol = col;
            LastRow = row;

            IsRange = true;
        }
    }

    /// <summary>
    /// Splits a cell reference such as "AB12" into its column (28) and row (12) numbers.
    /// </summary>
    public static void XlsxDim(string value, out int col, out int row)
    {
        col = 0;
        row = 0;

        foreach (var ch in value)
        {
            var c = char.ToUpperInvariant(ch);

            if (c >= 'A' && c <= 'Z')
                col = col * 26 + (c - 'A' + 1);

            else if (c >= '0' && c <= '9')
                row = row * 10 + (c - '0');
        }
    }
    #endregion

    #region Constructor
    public XlsxDimension(string value)
    {
        ParseDimensions(value);
    }

    public XlsxDimension(int rows, int cols)
    {
        FirstRow = 1;
        LastRow = rows;
        FirstCol = 1;
        LastCol = cols;
    }
    #endregion
}
