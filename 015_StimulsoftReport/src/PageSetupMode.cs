namespace Stimulsoft.Report
{
    /// <summary>
    /// The tab with which the designer's page setup window opens (its page index): the paper, the columns or the watermark.
    /// </summary>
    public static class PageSetupMode
    {
        public const int General = 0;
        public const int Columns = 1;
        public const int Watermark = 2;
    }
}
