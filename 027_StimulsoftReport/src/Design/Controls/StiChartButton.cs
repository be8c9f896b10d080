/*
 * A ButtonX that never takes keyboard focus: it is marked non-selectable and left out of the tab
 * order.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiChartButton : ButtonX
    {
        #region Constructors
        public StiChartButton()
        {
            this.SetStyle(ControlStyles.Selectable, false);
            this.TabStop = false;
        }
        #endregion
    }
}
