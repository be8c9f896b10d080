/*
 * A Button subclass that paints itself as a tile with a 32-by-32 icon on the left and a single
 * line of text to its right. Each mouse handler updates the isMouseOver or isPressed flag and
 * calls Invalidate, so OnPaint redraws with the matching background colour. OnPaint draws the
 * rounded background and border through StiButtonHelper, then the icon, then the text. The
 * constructor stores the text and icon and gives the control a fixed size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Dictionary
{
    [ToolboxItem(false)]
    internal class PriviVelToggleButton : Button
    {
        #region Fields        
        private bool isMouseOver = false;
        /// <summary>
        /// True only while the left button is held over the control; OnMouseLeave also clears it,
        /// so dragging the pointer out does not leave the tile painted as pressed.
        /// </summary>
        private bool isPressed= false;

        private Image icon;

        #endregion
        #region Methods
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.isMouseOver = true;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.isMouseOver = false;
            isPressed = false;
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button changes the pressed look; right or middle clicks leave it
            // unchanged.
            if (e.Button == MouseButtons.Left)
            {
                isPressed = true;
                this.Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                isPressed = false;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            var gr = pevent.Graphics;
            // Width - 1 and Height - 1 keep the right and bottom border edges inside the client
            // area, where they can still be seen.
            var rect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            Color color = StiUX.Background;

            // Pressed takes priority over hover: when both flags are true, the pressed colour is
            // used.
            if (this.isPressed)
                color = StiUX.ButtonBackgroundPressed;

            else if (isMouseOver)
                color = StiUX.ButtonBackgroundMouseOver;

            StiButtonHelper.DrawButtonBackground(gr, rect, color, StiUX.DefaultItemCornerRadius);
            StiButtonHelper.DrawButtonBorder(gr, rect, StiUX.ButtonBorder, false, this.Focused, false, DashStyle.Solid, null);

            // The icon is drawn into a fixed 32-by-32 box whatever its own size, so larger or
            // smaller images are scaled to fit.
            if (icon != null)
                gr.DrawImage(icon, StiScaleUI.I5, StiScaleUI.I5, StiScaleUI.I(32, null), StiScaleUI.I(32, null));

            if (this.Text != null)
            {
                using (var brush = new SolidBrush(StiUX.ButtonForeground))
                {
                    using (var format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Near;
                        format.LineAlignment = StringAlignment.Center;

                        // The text box starts at 42, to the right of the icon (5 + 32 = 37, plus a
                        // gap), and its width of Width - 45 leaves a right margin; it shares the
                        // icon's 32-high band, so the text is centred against the icon.
                        gr.DrawString(this.Text, this.Font, brush, new RectangleF(StiScaleUI.I(42, null), StiScaleUI.I(5, null), this.Width - StiScaleUI.I(45, null), StiScaleUI.I(32, null)), format);
                    }
                }
            }
        }
        #endregion

        #region Methods.Constructor
        public PriviVelToggleButton(string text, Image icon)
        {
            base.Text = text;
            this.icon = icon;
            // The size is fixed here, so a caller does not need to lay the button out before
            // adding it.
            this.Width = StiScaleUI.I(164, null);
            this.Height = StiScaleUI.I(42, null);
        }
        #endregion
    }
}
