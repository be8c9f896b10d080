namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The tabs that the page setup form shows: all of them, or only the page's background and watermark.
    /// </summary>
    public enum StiPageSetupFormPagesSelection
    {
        All,
        BackgroundAndWatermark
    }
}
