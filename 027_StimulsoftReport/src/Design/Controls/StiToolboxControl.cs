/*
 * Focusable panel, hidden from the Toolbox, that paints itself with double buffering and repaints
 * its whole area on every resize rather than only the newly exposed parts.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiToolboxControl : Panel
    {
        public StiToolboxControl()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.Selectable, true);
        }
    }
}
