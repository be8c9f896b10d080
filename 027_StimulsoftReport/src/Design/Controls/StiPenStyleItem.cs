/*
 * A ribbon button item that shows the chosen pen style as a sample line inside a small framed box.
 * Setting SelectedStyle raises SelectedIndexChanged and repaints only the item's display rectangle
 * on its container control. PaintImage reads that property on every paint and draws a double line,
 * a single dashed line, or no line. The rectangle overrides shift the drop-down arrow, the check
 * frame and the text area by scaled offsets so they line up with the sample box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Design.Controls
{
    public class StiPenStyleItem : StiRibbonItemX
    {
        #region Properties
        private StiPenStyle selectedStyle;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiPenStyle SelectedStyle
        {
            get
            {
                return selectedStyle;
            }
            set
            {
                // Only a real change fires the event and the repaint, so assigning the current
                // style again does nothing.
                if (selectedStyle != value)
                {
                    selectedStyle = value;
                    InvokeSelectedIndexChanged(this, EventArgs.Empty);
                    Invalidate();
                }
            }
        }
        #endregion

        #region Methods
        protected override void Invalidate()
        {
            // The item is not a control itself, so it repaints through its container; nothing
            // happens when the container is not a Control.
            if (this.ContainerControl is Control control)
            {
                control.Invalidate(this.DisplayRectangle);
            }
        }

        protected override Rectangle GetDownButtonRect()
        {
            var rect = base.GetDownButtonRect();
            rect.X += StiScaleUI.I2;
            return rect;
        }

        protected override void PaintImage(Stimulsoft.Controls.Win.DotNetBar.ItemPaintArgs e)
        {
            var g = e.Graphics;
            var bounds = this.Bounds;
            // On a menu the sample box has a fixed scaled width of 38. In the ribbon it takes the
            // item width less 10 scaled units, which leaves room for the drop-down arrow.
            if (e.IsOnMenu)
                bounds.Width = StiScaleUI.I(38);
            else
                bounds.Width -= StiScaleUI.I10;
            bounds.Inflate(-1, -1);

            // The box is rebuilt symmetrically around the vertical middle. For example, a bounds
            // height of 20 gives a halfHeight of 10 minus I2 and a box twice that tall.
            var center = bounds.Y + bounds.Height / 2;
            var halfHeight = bounds.Height / 2 - StiScaleUI.I2;
            bounds = new Rectangle(bounds.X + StiScaleUI.I3, center - halfHeight, bounds.Width - StiScaleUI.I7, halfHeight * 2);

            StiButtonHelper.DrawButtonBackground(g, bounds, StiUX.Background, 1);
            StiButtonHelper.DrawButtonBorder(g, bounds, StiUX.Foreground, false, false, false, DashStyle.Solid, 1f);
            // Shrinking the width by one moves bounds.Right, the end point of the sample line, one
            // pixel to the left.
            bounds.Width--;
            bounds.Height--;

            if (this.SelectedStyle == StiPenStyle.Double)
                bounds.Height++;

            // Smoothing is turned off while the 1- and 2-pixel lines are drawn. The finally block
            // restores it so the caller's Graphics is left as it was found, even if drawing
            // throws.
            var prevMode = g.SmoothingMode;
            try
            {
                g.SmoothingMode = SmoothingMode.None;

                using (var pen = new Pen(StiUX.Foreground, 2))
                {
                    pen.DashStyle = StiPenUtils.GetPenStyle(SelectedStyle);
                    // A disabled item shows only the empty framed box.
                    if (this.Enabled)
                    {
                        // Double is drawn as two 1-pixel lines, one above and one below the
                        // center. None draws nothing. Every other style is one 2-pixel line using
                        // the dash pattern mapped from the style.
                        if (SelectedStyle == StiPenStyle.Double)
                        {
                            pen.Width = 1;
                            g.DrawLine(pen, bounds.X + 1, center - 1, bounds.Right, center - 1);
                            g.DrawLine(pen, bounds.X + 1, center + 1, bounds.Right, center + 1);
                        }
                        else if (SelectedStyle != StiPenStyle.None)
                        {
                            pen.Alignment = PenAlignment.Center;
                            g.DrawLine(pen, bounds.X + 1, center, bounds.Right, center);
                        }
                    }
                }
            }
            finally
            {
                g.SmoothingMode = prevMode;
            }
        }

        protected override Rectangle GetCheckedRect()
        {
            // The check frame starts from the content rectangle with a fixed scaled width of 34
            // and one pixel less height, then grows by I1 on every side.
            var rect = GetContentRect();
            rect.Width = StiScaleUI.I(34);
            rect.Height--;
            rect.Inflate(StiScaleUI.I1, StiScaleUI.I1);
            return rect;
        }

        protected override Rectangle GetTextRect()
        {
            var rect = base.GetTextRect();
            rect.X += StiScaleUI.I1;
            rect.Width += StiScaleUI.I6;
            return rect;
        }
        #endregion

        #region Events
        public event EventHandler SelectedIndexChanged;
        /// <summary>
        /// It is public and virtual so callers and subclasses can raise the event; the sender is
        /// passed through unchanged.
        /// </summary>
        public virtual void InvokeSelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedIndexChanged?.Invoke(sender, e);
        }
        #endregion
    }
}
