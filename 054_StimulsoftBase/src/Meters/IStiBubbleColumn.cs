/*
 * A flag and two colors, for positive and negative values, all settable.
 */
using System.Drawing;
namespace Stimulsoft.Base.Meters
{
    public interface IStiBubbleColumn
    {
        bool AllowCustomColors { get; set; }
        Color PositiveColor { get; set; }
        Color NegativeColor { get; set; }
    }
}
