/*
 * Draws a label with left-aligned text followed by a dark horizontal rule that runs to the right
 * edge, used as a section divider.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Stimulsoft.Database
{
    #region GroupLabel
    [ToolboxItem(false)]
    internal class GroupLabel : Label
    {
        public GroupLabel()
        {
            AutoSize = false;
            TextAlign = ContentAlignment.MiddleLeft;
            ForeColor = Color.CornflowerBlue;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var sz = TextRenderer.MeasureText(Text, Font);
            // The rule starts 5 pixels past the measured text and sits one pixel below the
            // vertical middle; for example, text 60 wide with no padding starts it at x=65.
            var ptStart = new Point(ClientRectangle.Left + Padding.Left + sz.Width + 5, ClientRectangle.Height / 2 + 1);
            var ptEnd = new Point(ClientRectangle.Right - 2, ClientRectangle.Height / 2 + 1);
            e.Graphics.DrawLine(SystemPens.ControlDark, ptStart, ptEnd);
        }
    }
    #endregion
}
