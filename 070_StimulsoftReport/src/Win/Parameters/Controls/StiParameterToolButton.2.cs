/*
 * A toolbar button for parameter controls that cannot take focus. It fixes its own width from the
 * UI scale factor, whatever width callers request. Both its content area and its text drawing use
 * the whole client area.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Win.Parameters.Controls
{
    [ToolboxItem(false)]
    internal class StiParameterToolButton : StiToolButton
    {
        #region Constructors
        public StiParameterToolButton()
        {
            // With this style turned off, the button cannot receive keyboard focus.
            SetStyle(ControlStyles.Selectable, false);
        }
        #endregion

        #region Methods.Override
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // For example, factor 1.5 gives 33 pixels. From factor 1.75 upward the multiplier
            // drops to 21, so factor 2 gives 42 rather than 44.
            width = (int)(StiScaleUI.Factor * 22);
            if (StiScaleUI.Factor >= 1.75)
                width = (int)(StiScaleUI.Factor * 21);

            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override Rectangle GetContentRect()
        {
            // No padding is removed, so the content area matches the full client area that
            // PaintText draws into.
            return ClientRectangle;
        }

        protected override void PaintText(Graphics g, Rectangle textRect)
        {
            if (string.IsNullOrEmpty(this.Text))
                return;

            using (var sf = GetStringFormat())
            using (var brush = new SolidBrush(GetForegroundColor()))
            {
                g.DrawString(this.Text, this.Font, brush, ClientRectangle, sf);
            }
        }
        #endregion
    }
}
