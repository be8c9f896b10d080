using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SL.VisualComponents.Viewer
{
    /// <summary>
    /// A component's visual on a viewer page; SetContent shows the component anew.
    /// </summary>
    public interface IStiViewerComponentVisual
    {
        void SetContent(StiComponent component, bool isFirst);
    }
}
