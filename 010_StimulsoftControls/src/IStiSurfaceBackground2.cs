namespace Stimulsoft.Controls
{
    /// <summary>
    /// A control that draws on the surface color its owner gives it (always a color, unlike IStiSurfaceBackground).
    /// </summary>
    public interface IStiSurfaceBackground2
    {
        System.Drawing.Color SurfaceColor { get; set; }
    }
}
