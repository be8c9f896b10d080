/*
 * Draws a check box as a rounded switch track with a round lever, instead of a box with a tick.
 * The overridden hooks set the track rectangle, the text position next to it, the measured width
 * and the state colors. PaintCheck fills and outlines the track, then calls PaintLever to draw the
 * lever on top. The lever sits at the right end when checked and at the left otherwise. Both
 * painting methods put back the Graphics smoothing settings they change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiSwitchBox : StiCheckBox, IStiVisualThemeControl
    {
        #region Properties        
        /// <summary>
        /// Pinned to Normal: the getter always returns Normal and the setter ignores its value, so
        /// the switch look can't be switched to a button look through this property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        public new Appearance Appearance
        {
            get
            {
                return Appearance.Normal;
            }
            set
            {
                
            }
        }
        #endregion

        #region Methods
        protected override Rectangle GetTextRect()
        {
            var textRect = base.GetTextRect();
            // Moves the text two scaled pixels further from the track and shrinks the width by the
            // same amount, so the right edge of the text area stays where the base put it.
            textRect.X += StiScaleUI.I2;
            textRect.Width -= StiScaleUI.I2;

            return textRect;
        }

        /// <summary>
        /// Picks the first matching state in this order: disabled, focused (only when allowFocused
        /// is true), mouse over, then the plain border color. PaintLever passes false, so the lever
        /// never takes the focused color.
        /// </summary>
        protected override Color GetCheckForeground(bool allowFocused)
        {
            if (!Enabled)
                return StiUX.GetCheckBorderDisabled(this.ControlTheme);
            else if (Focused && allowFocused)
                return StiUX.GetCheckBorderFocused(this.ControlTheme);
            else if (this.IsMouseOver)
                return StiUX.GetCheckBorderMouseOver(this.ControlTheme);

            return StiUX.GetCheckBorder(this.ControlTheme);
        }

        protected override int GetCalculatedWidth()
        {
            // Width is the measured text plus four scaled pixels of padding plus the track width;
            // for example, text 60 wide, I4 of 4 and a track 40 wide give 104.
            return TextRenderer.MeasureText(this.Text, this.Font).Width +
                StiScaleUI.I4 +     //padding
                StiUX.DefaultSwitchBoxWidth;
        }

        protected override void PaintCheck(Graphics g)
        {
            var oldAntiAlias = g.SmoothingMode;

            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                var checkRect = this.GetCheckRect();
                var checkBackground = GetCheckBackground();

                // A focused or indeterminate switch gets a border twice as thick; for
                // indeterminate this thicker border is the only state mark, because PaintLever
                // draws no lever.
                int borderWidth = this.Focused || this.CheckState == CheckState.Indeterminate ? StiScaleUI.I2 : StiScaleUI.I1;

                using (var borderPen = new Pen(this.GetCheckForeground(true), borderWidth))
                using (var bgBrush = new SolidBrush(checkBackground))
                using (var checkBrush = new SolidBrush(this.Focused ? StiUX.GetCheckBorderFocused(this.ControlTheme) : StiUX.GetCheckBorder(this.ControlTheme)))
                using (var path = StiRoundedRectangleCreator.Create(checkRect, 30f, 1))
                {
                    g.FillPath(bgBrush, path);
                    g.DrawPath(borderPen, path);

                    // Only a checked and enabled switch has its whole track filled with the border
                    // color. The lever is then drawn in the background color, so it stands out
                    // against the filled track.
                    if (this.CheckState == CheckState.Checked && this.Enabled)
                    {
                        checkRect.Inflate(-StiScaleUI.I3, -StiScaleUI.I3);

                        g.FillPath(checkBrush, path);
                    }
                }

                // Drawn after the track and outside the using block, so the lever lies on top of
                // the fill and border.
                PaintLever(g);
            }
            finally
            {
                g.SmoothingMode = oldAntiAlias;
            }
        }

        private void PaintLever(Graphics g)
        {
            // An indeterminate switch shows no lever at all.
            if (this.CheckState == CheckState.Indeterminate)
                return;

            var oldAntiAlias = g.SmoothingMode;
            var oldPixelOffset = g.PixelOffsetMode;

            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.Half;

                var checkRect = this.GetCheckRect();
                // The lever is a square as tall as the track, placed at the right or left end.
                // Example: a track at x 0, 40 wide and 20 high, checked, gives a square from x 20
                // to 40; shrinking it by three pixels on each side leaves a 14 by 14 circle.
                var sw = this.Checked 
                    ? new Rectangle(checkRect.Right - checkRect.Height, checkRect.Top, checkRect.Height, checkRect.Height) 
                    : new Rectangle(checkRect.Left, checkRect.Top, checkRect.Height, checkRect.Height);

                sw.Inflate(-StiScaleUI.I3, -StiScaleUI.I3);

                // On a checked, enabled switch the lever uses the background color against the
                // filled track; otherwise it uses the state border color, unfocused.
                var color = this.Checked && this.Enabled
                    ? StiUX.GetBackground(this.ControlTheme)
                    : GetCheckForeground(false);

                StiDrawing.FillEllipse(g, color, sw);
            }
            finally
            {
                // Restores both settings saved at the start, even if drawing throws.
                g.PixelOffsetMode = oldPixelOffset;
                g.SmoothingMode = oldAntiAlias;
            }
        }

        protected override Rectangle GetCheckRect()
        {
            var rect = this.GetClientRect();
            Rectangle checkRect;

            int w = StiUX.DefaultSwitchBoxWidth;
            int h = StiUX.DefaultSwitchBoxHeight;

            if (IsLeftCheckAligned())
            {
                // Centers the track vertically using the client bottom; for example, a client area
                // from 0 to 24 and a track 16 high give a top of 4.
                checkRect = new Rectangle(rect.X, (rect.Bottom - h) / 2, w, h);
            }
            else
            {
                checkRect = new Rectangle(rect.Right - w, (rect.Bottom - h) / 2, w, h);
            }

            // Narrows the track by one scaled pixel on each side; its height is unchanged.
            checkRect.Inflate(-StiScaleUI.I1, 0);

            return checkRect;
        }
        #endregion
        public StiSwitchBox() : base()
        {
            // Sets the inherited property directly, because the new Appearance setter on this
            // class discards every value.
            base.Appearance = Appearance.Normal;
        }
    }
}
