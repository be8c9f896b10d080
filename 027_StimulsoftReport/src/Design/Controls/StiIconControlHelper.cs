using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// Helpers of the designer's popup panels (the color and icon pickers, the culture list).
    /// </summary>
    public static class StiIconControlHelper
    {
        /// <summary>
        /// Paints the frame of a popup's root panel: a one-pixel line in the separator color
        /// around it, inside the padding that the panel keeps for it.
        /// </summary>
        public static void PanelRootPainter(object sender, PaintEventArgs e)
        {
            var panel = sender as Control;
            if (panel == null) return;

            using (var pen = new Pen(StiUX.Separator))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, panel.Width - 1, panel.Height - 1);
            }
        }
    }
}
