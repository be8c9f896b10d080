using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The text box of the find bar of the viewer.
    /// </summary>
    [ToolboxItem(false)]
    public class StiViewerTextBox : TextBox
    {
    }
}
