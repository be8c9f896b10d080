/*
 * Header label docked to the bottom of its parent, 19 scaled units tall, that paints its own
 * background and its text in the header colors.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiToolboxLabel : Label
    {
        /// <summary>
        /// Draws everything itself without calling the base paint, so TextAlign has no effect. The
        /// text is left-aligned, vertically centered, and inset by 4 and 2 scaled units.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.Left;
            var rect = this.ClientRectangle;
            rect.Inflate(-StiScaleUI.I4, -StiScaleUI.I2);

            g.Clear(StiUX.HeaderBackground);
            TextRenderer.DrawText(g, this.Text, this.Font, rect, StiUX.HeaderForeground, flags);
        }

        public StiToolboxLabel(string text)
        {
            this.TextAlign = ContentAlignment.MiddleLeft;
            this.Dock = DockStyle.Bottom;
            this.Height = StiScaleUI.I19;
            this.Text = text;
        }
    }
}
