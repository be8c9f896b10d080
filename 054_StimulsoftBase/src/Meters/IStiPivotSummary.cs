/*
 * Zero hiding, a sparkline type kept as a string, high-low and first-last point flags, and
 * positive and negative colors.
 */
using System.Drawing;
namespace Stimulsoft.Base.Meters
{
    public interface IStiPivotSummary
    {
        bool HideZeros { get; set; }
        string StrSparklineType { get; set; }
        bool ShowHighLowPoints { get; set; }
        bool ShowFirstLastPoints { get; set; }
        Color PositiveColor { get; set; }
        Color NegativeColor { get; set; }
        bool AllowCustomColors { get; set; }
    }
}
