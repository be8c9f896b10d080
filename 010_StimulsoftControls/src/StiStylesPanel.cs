/*
 * Provides a double-buffered panel that fills itself with the theme background and draws a
 * one-pixel ButtonBorder frame before calling base.OnPaint, so Paint handlers draw over both.
 */
#region Using directives

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

#endregion Using directives

namespace Stimulsoft.Controls
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public sealed class StiStylesPanel : Panel
    {
        #region Methods.Paint
        protected override void OnPaint(PaintEventArgs e)
        {
            var rect = ClientRectangle;

            Stimulsoft.Base.Drawing.StiDrawing.FillRectangle(e.Graphics, Base.Drawing.StiUX.Background, rect);

            // The one-pixel shrink keeps the frame's right and bottom edges inside the client
            // area.
            rect.Width -= 1;
            rect.Height -= 1;
            Base.Drawing.StiDrawing.DrawRectangle(e.Graphics, Base.Drawing.StiUX.ButtonBorder, rect);

            base.OnPaint(e);
        }
        #endregion

        public StiStylesPanel()
        {
            DoubleBuffered = true;
        }
    }
}
