namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Where the web viewer prints the report: as a PDF document, directly by the browser from the HTML of the report,
    /// or offering both (PopupWindow: the print menu lists each way).
    /// </summary>
    public enum StiPrintDestination
    {
        Default,
        Pdf,
        Direct,
        PopupWindow
    }
}
