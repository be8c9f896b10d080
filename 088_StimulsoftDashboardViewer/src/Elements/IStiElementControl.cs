using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Elements
{
    /// <summary>
    /// A control that shows one element of the dashboard; the shadow panel draws the shadows of these.
    /// </summary>
    public interface IStiElementControl
    {
        IStiElement Element { get; set; }
    }
}
