using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Dashboard.Viewer.Elements
{
    /// <summary>
    /// Controls that rebuild themselves from an element when the report signals an update.
    /// </summary>
    public interface IStiRefreshControl
    {
        void RefreshControl(object sender, StiReportControlUpdateEventArgs e);

        IStiElement Element { get; set; }
    }
}
