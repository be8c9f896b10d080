/*
 * Settable colors for the minimum and maximum ends of a scale.
 */
using System.Drawing;
namespace Stimulsoft.Base.Meters
{
    public interface IStiColorScaleColumn
    {
        Color MinimumColor { get; set; }
        Color MaximumColor { get; set; }
    }
}
