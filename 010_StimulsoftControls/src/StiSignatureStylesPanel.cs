/*
 * A double-buffered panel that paints the theme background and a one-pixel theme border before its
 * Paint handlers run.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace Stimulsoft.Controls
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public sealed class StiSignatureStylesPanel : System.Windows.Forms.Panel
    {
        #region Handlers
        protected override void OnPaint(PaintEventArgs e)
        {
            var rect = this.ClientRectangle;
            StiDrawing.FillRectangle(e.Graphics, StiUX.Background, rect);
            // The outline rectangle is one pixel smaller in width and height than the filled area.
            rect.Width -= 1;
            rect.Height -= 1;
            StiDrawing.DrawRectangle(e.Graphics, StiUX.ButtonBorder, rect);
            
            // Called last so that Paint subscribers draw over the background and border.
            base.OnPaint(e);
        }
        #endregion

        public StiSignatureStylesPanel()
        {
            this.DoubleBuffered = true;
        }
    }
}
