/*
 * Small square toolbox button that tracks hover and press in its mouse handlers and invalidates on
 * each change. On paint it fills a background colored by that state and draws its icon centered at
 * the icon's own size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiToolboxButton : Control
    {
        /// <summary>
        /// The scale factor is read once when the control is created, so later changes to
        /// StiScaleUI.Factor do not resize it.
        /// </summary>
        private double stepScale = StiScaleUI.Factor;

        public StiToolboxButton()
        {
            // Size is 22 pixels scaled and rounded up. For example, factor 1.25 gives 27.5, so the
            // button is 28 by 28.
            this.Width = (int)Math.Ceiling(22 * this.stepScale);
            this.Height = (int)Math.Ceiling(22 * this.stepScale);
        }

        private bool isMouseOver;
        private bool isPressed;
        public Image Icon;
        private IContainer components;

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.isMouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.isMouseOver = false;
            // Leaving the button also clears the pressed state, so a press dragged off the button
            // is not still drawn as pressed.
            this.isPressed = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.isPressed = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            this.isPressed = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            var g = pevent.Graphics;
            var back = this.GetBackground();
            StiDrawing.FillRectangle(g, back, 0, 0, this.Width, this.Height);

            if (this.Icon != null)
            {
                // Centers the icon without scaling it. With a 28-pixel button and a 16-pixel icon
                // the offset is (28 - 16) / 2 = 6. An icon larger than the control gets a negative
                // offset and is clipped.
                var rect = new Rectangle((this.Width - Icon.Width) / 2, (this.Height - Icon.Height) / 2, Icon.Width, Icon.Height);
                g.DrawImage(this.Icon, rect);
            }
        }

        private Color GetBackground()
        {
            // Pressed takes priority over hover.
            if (this.isPressed)
                return StiUX.ItemBackgroundPressed;
            else if (this.isMouseOver)
                return StiUX.ItemBackgroundMouseOver;
            return StiUX.ItemBackground;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
