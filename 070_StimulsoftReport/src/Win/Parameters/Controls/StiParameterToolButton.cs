#if NETCORE
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using Stimulsoft.Base;
using Stimulsoft.Controls.Win;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Win.Parameters.Controls
{
    [ToolboxItem(false)]
    internal class StiParameterToolButton : StiToolButton
    {
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            width = (int)(StiScaleUI.Factor * 22.0);
            if (StiScaleUI.Factor >= 1.75)
                width = (int)(StiScaleUI.Factor * 21.0);

            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override Rectangle GetContentRect()
        {
            return this.ClientRectangle;
        }

        protected override void PaintText(Graphics g, Rectangle textRect)
        {
            if (string.IsNullOrEmpty(this.Text))
                return;

            using (var sf = GetStringFormat())
            using (var brush = new SolidBrush(GetForegroundColor()))
                g.DrawString(this.Text, this.Font, brush, this.ClientRectangle, sf);
        }

        public StiParameterToolButton()
        {
            SetStyle(ControlStyles.Selectable, false);
        }
    }
}
#endif
