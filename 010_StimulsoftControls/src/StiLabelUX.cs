/*
 * Label that takes its text color from StiUX.Foreground in dark mode and ignores assigned colors
 * there; in light mode it behaves as a plain Label. Only a disabled label in dark mode is painted
 * by its own code.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;


namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiLabelUX : Label, IStiVisualThemeControl
    {
        public void RefreshThemeColors() { }

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get => StiUX.IsDark ? StiUX.Foreground : base.ForeColor;
            set
            {
                if (!StiUX.IsDark)
                    base.ForeColor = value;
            }
        }
        #endregion

        #region Methods.Paint
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Enabled || !StiUX.IsDark)
            {
                base.OnPaint(e);
                return;
            }

            // Custom path: fill with BackColor, then draw the text word-wrapped and vertically
            // centred in StiUX.InputForegroundDisabled instead of the stock disabled look.
            var g = e.Graphics;
            var rect = ClientRectangle;

            StiDrawing.FillRectangle(g, BackColor, rect);

            var formatFlags = TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak;
            TextRenderer.DrawText(g, Text, Font, rect, StiUX.InputForegroundDisabled, formatFlags);
        }
        #endregion
    }
}
