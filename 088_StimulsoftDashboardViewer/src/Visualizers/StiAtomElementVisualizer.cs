using Stimulsoft.Dashboard.Visualizers;

namespace Stimulsoft.Dashboard.Viewer.Visualizers
{
    /// <summary>
    /// The base of the visualizers whose element controls draw the element's atom (text, shape, image, chart, cards,
    /// indicator, progress, region map, web content).
    /// </summary>
    public abstract class StiAtomElementVisualizer : StiGdiVisualizer
    {
    }
}
