/*
 * Data bars hold an integer width and four colors, and keep Minimum and Maximum as strings rather
 * than numbers.
 */
using System.Drawing;
namespace Stimulsoft.Base.Meters
{
    public interface IStiDataBarsColumn
    {
        int Width { get; set; }
        Color PositiveColor { get; set; }
        Color NegativeColor { get; set; }
        Color OverlappedColor { get; set; }
        Color FillColor { get; set; }
        string Minimum { get; set; }
        string Maximum { get; set; }
    }
}
