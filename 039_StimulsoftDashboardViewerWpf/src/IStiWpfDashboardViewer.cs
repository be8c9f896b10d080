/*
 * Internal contract exposing a viewer's dashboard, its element canvas and a localization call.
 */
using System.Windows.Controls;
using Stimulsoft.Dashboard.Components;

namespace Stimulsoft.Dashboard.Viewer.Wpf
{
    internal interface IStiWpfDashboardViewer
    {
        StiDashboard Dashboard { get; set; }

        Canvas GetElementsPanel();

        void Localize();
    }
}
