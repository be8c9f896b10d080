/*
 * Declares a read-write nullable surface color for implementing controls.
 */
namespace Stimulsoft.Controls
{
    public interface IStiSurfaceBackground
    {
        System.Nullable<System.Drawing.Color> SurfaceColor { get; set; }
    }
}
