/*
 * Panel hidden from the Toolbox that turns on all-painting-in-WM_PAINT and optimized double
 * buffering to reduce flicker when it redraws.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiSubscriptionPanel : Panel
    {
        public StiSubscriptionPanel()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
