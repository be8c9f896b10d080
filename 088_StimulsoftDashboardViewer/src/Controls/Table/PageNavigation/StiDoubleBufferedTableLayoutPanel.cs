using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Controls.Table.PageNavigation
{
    /// <summary>
    /// A table layout panel drawn through a buffer, so the page buttons of a table do not flicker when they are laid out again.
    /// </summary>
    [ToolboxItem(false)]
    public class StiDoubleBufferedTableLayoutPanel : TableLayoutPanel
    {
        public StiDoubleBufferedTableLayoutPanel()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
