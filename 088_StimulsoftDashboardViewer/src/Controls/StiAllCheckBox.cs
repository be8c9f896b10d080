/*
 * A check box captioned with the localized "All" text and sized to one list-box item height, which
 * draws a separator across its full width after the base painting.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Dashboard;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Helpers;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiAllCheckBox : StiTreeStateCheckBox
    {
        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var separatorColor = this.Colors.SeparatorColor;

            // Drawn two pixels above the bottom edge and after the base paint, so it stays on top.
            StiDrawing.DrawLine(e.Graphics, separatorColor, 0, this.Height - 2, this.Width, this.Height - 2);
        }

        #endregion

        public StiAllCheckBox()
        {
            this.Text = StiLocHelper.LocAll;
            this.Height = StiScaleUI.YYI(StiElementConsts.ListBox.ItemHeight);
        }
    }
}
