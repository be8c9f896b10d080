/*
 * Right-aligns every Button child of a control in one row, packing them against its right edge.
 */
using Stimulsoft.Base;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Helper
{
    public static class StiButtonsLocator
    {
        public static void ArrangeButtons(Control control)
        {
            // Buttons are placed rightmost first, and each overlaps its right neighbour by one
            // pixel.
            var buttons = control.Controls.Cast<Control>().Where(c => c is Button).OrderByDescending(c => c.Left);
            int right = control.Width - StiScale.I1 - 1;
            foreach (Control button in buttons)
            {
                right -= button.Width - 1;
                button.Left = right;
            }
        }
    }
}
