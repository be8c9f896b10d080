/*
 * Sets up a borderless, double-buffered list box that fills its parent and draws its own items,
 * each of which can have a different height.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win.Parameters.Controls
{
    [ToolboxItem(false)]
    public class StiParameterListBox : Stimulsoft.Controls.StiListBox
    {
        public StiParameterListBox()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // With this mode, each item's height and drawing come from the MeasureItem and
            // DrawItem events.
            this.DrawMode = DrawMode.OwnerDrawVariable;
            this.BorderStyle = BorderStyle.None;
            this.Dock = DockStyle.Fill;
        }
    }
}
