namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The colors of an exported image: full color, shades of gray, or black and white.
    /// </summary>
    public enum StiImageFormat
    {
        Color = 1,
        Grayscale = 2,
        Monochrome = 3
    }
}
