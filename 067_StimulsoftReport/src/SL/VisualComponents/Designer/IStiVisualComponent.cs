using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SL.VisualComponents.Designer
{
    /// <summary>
    /// A component's visual on the designer's page: the component it shows, and its redraw.
    /// </summary>
    public interface IStiVisualComponent
    {
        StiComponent Component { get; }

        void UpdateContent(bool updateSelection);
    }
}
