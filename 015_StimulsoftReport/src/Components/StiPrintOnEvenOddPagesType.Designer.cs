namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Specifies ways to calculate the placement of the page.
    /// </summary>
    public enum StiPrintOnEvenOddPagesType
    {
        #region Fields
        Ignore = 0,
        PrintOnEvenPages = 1,
        PrintOnOddPages = 2
        #endregion
    }
}
