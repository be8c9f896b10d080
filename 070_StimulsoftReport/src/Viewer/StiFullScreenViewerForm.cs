using System.Windows.Forms;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The viewer window in full screen: maximized, without a border.
    /// </summary>
    public class StiFullScreenViewerForm : StiViewerForm
    {
        public StiFullScreenViewerForm()
            : this(null)
        {
        }

        public StiFullScreenViewerForm(StiReport report)
            : base(report)
        {
            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;
            ShowInTaskbar = false;
        }
    }
}
