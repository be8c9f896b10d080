using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// A scrollable control whose mouse wheel scrolls one step per event in the wheel's direction, whatever the size
    /// of Delta: the style galleries of the chart, gauge and map editors (015's older chart form nests the same class).
    /// </summary>
    [ToolboxItem(false)]
    public class StiMouseScrollableControl : StiScrollableControl
    {
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            var scrollBar = this.VScrollBar;
            scrollBar.Value = e.Delta > 0
                ? Math.Max(scrollBar.Minimum, scrollBar.Value - scrollBar.SmallChange)
                : Math.Min(scrollBar.Maximum, scrollBar.Value + scrollBar.SmallChange);
        }
    }
}
