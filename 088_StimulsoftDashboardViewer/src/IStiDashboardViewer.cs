using System.Windows.Forms;
using Stimulsoft.Dashboard.Components;

namespace Stimulsoft.Dashboard.Viewer
{
    /// <summary>
    /// The viewer of a dashboard: the dashboard it shows and the panel that holds the controls of its
    /// elements.
    /// </summary>
    public interface IStiDashboardViewer
    {
        StiDashboard Dashboard { get; set; }

        Panel GetElementsPanel();
    }
}
