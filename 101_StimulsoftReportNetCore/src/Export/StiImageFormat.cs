/*
 * Colour modes numbered from one, unlike the zero-based ImageFormat enum.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiImageFormat
    {
        Color = 1,
        Grayscale = 2,
        Monochrome = 3
    }
}
