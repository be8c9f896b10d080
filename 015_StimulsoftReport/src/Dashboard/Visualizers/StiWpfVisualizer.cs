namespace Stimulsoft.Report.Dashboard.Visualizers
{
    /// <summary>
    /// Adds no members; it marks renderers used for the Wpf mode.
    /// </summary>
    public abstract class StiWpfVisualizer : StiVisualizer
    {
    }
}
