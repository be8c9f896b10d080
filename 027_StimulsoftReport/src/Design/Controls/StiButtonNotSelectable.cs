/*
 * A WinForms button that cannot take focus and, with no image or visible text, paints a down arrow
 * over its normal face.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Controls;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiButtonNotSelectable : Button
    {
        #region Methods.override
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Whitespace-only text counts as empty, so such a button still gets the arrow.
            if ((this.Image != null) || !string.IsNullOrWhiteSpace(this.Text)) return;

            StiButtonHelper.DrawDownArrow(e.Graphics, this.ClientRectangle, this.Enabled);
        }
        #endregion

        public StiButtonNotSelectable()
        {
            // Turning off Selectable keeps the button from taking focus when clicked.
            this.SetStyle(ControlStyles.Selectable, false);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            this.UseVisualStyleBackColor = false;
        }
    }
}
