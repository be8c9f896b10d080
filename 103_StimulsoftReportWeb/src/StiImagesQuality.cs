namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The scale at which charts, rich texts and bar codes are drawn as images for the web viewers.
    /// </summary>
    public enum StiImagesQuality
    {
        Low,
        Normal,
        // The Flash designer names the middle quality Medium.
        Medium = Normal,
        High
    }
}
