/*
 * Contract for element controls that their host can position and size.
 */
namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements
{
    public interface IStiWpfElementControl
    {
        void SetBounds(double x, double y, double width, double height);
    }
}
