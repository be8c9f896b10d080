/*
 * Same flags and colors as the sparkline part of IStiPivotSummary, without its type string or zero
 * hiding.
 */
using System.Drawing;
namespace Stimulsoft.Base.Meters
{
    public interface IStiSparklinesColumn
    {
        bool AllowCustomColors { get; set; }
        bool ShowHighLowPoints { get; set; }
        bool ShowFirstLastPoints { get; set; }
        Color PositiveColor { get; set; }
        Color NegativeColor { get; set; }
    }
}
