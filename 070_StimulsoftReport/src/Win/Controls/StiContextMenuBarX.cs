/*
 * Wraps the DotNetBar ContextMenuBar as a visual-theme control whose required theme refresh does
 * nothing.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Win.Controls
{
    [ToolboxItem(false)]
    public class StiContextMenuBarX : Stimulsoft.Controls.Win.DotNetBar.ContextMenuBar, Stimulsoft.Base.Drawing.IStiVisualThemeControl
    {
        public void RefreshThemeColors()
        {
        }
    }
}
