/*
 * Paints a DotNetBar check box item itself, using StiUX theme colors for the check square and the
 * label. Paint draws the check glyph first and then the text. PaintCheck dispatches on CheckState
 * to one of three painters. Each painter fills a rounded square with a border color and then draws
 * a checkmark, an inner fill or a dash in the check-background color. GetCheckRect places the
 * square at the left of Bounds, and GetTextRect gives the label the area to its right. Changing
 * the theme, accent color or text fill invalidates the item so it repaints.
 */
#region Usings
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
#endregion

namespace Stimulsoft.Report.Win.Controls
{
	public class StiCheckBoxItem : CheckBoxItem, IStiControlTheme
	{
        #region IStiControlTheme implementation
        /// <summary>
        /// The theme used by every StiUX color lookup in this item. Changing it triggers a repaint.
        /// </summary>
        private StiControlTheme? controlTheme = null;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlTheme? ControlTheme
        {
            get
            {
                return this.controlTheme;
            }
            set
            {
                if (this.controlTheme != value)
                {
                    this.controlTheme = value;
                    this.Invalidate();
                }
            }
        }
        #endregion IStiControlTheme implementation

        #region IStiVisualThemeControl implementation
        private Color? controlAccentColor = null;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? ControlAccentColor
        {
            get
            {
                return this.controlAccentColor;
            }
            set
            {
                if (this.controlAccentColor != value)
                {
                    this.controlAccentColor = value;
                    this.Invalidate();
                }
            }
        }
        #endregion IStiVisualThemeControl implementation


        #region Properties
        /// <summary>
        /// Turned into the label color through StiFillHelper when the item is enabled. Disabled
        /// items ignore it.
        /// </summary>
        private StiFill foreFill = StiFill.ForeColor;
		[Category("Stimulsoft")]
		[DefaultValue(StiFill.ForeColor)]
		public StiFill ForeFill
		{
			get
			{
				return this.foreFill;
			}
			set
			{
				if (this.foreFill != value)
				{
                    this.foreFill = value;
                    this.Invalidate();
                }
			}
		}
		#endregion

		/// <summary>
		/// The check is painted before the text, and GetTextRect starts the text past the check's
		/// right edge, so the two do not overlap.
		/// </summary>
		public override void Paint(ItemPaintArgs p)
		{
            this.PaintCheck(p.Graphics);
            this.PaintText(p.Graphics, p.Font);
        }

        protected virtual void PaintCheck(Graphics g)
        {            
            if (this.CheckState == CheckState.Checked)
            {
                this.PaintCheckedState(g);
            }
            else if (this.CheckState == CheckState.Unchecked)
            {
                this.PaintUncheckedState(g);
            }
            else
            {
                this.PaintIndeterminateState(g);
            }
        }

        /// <summary>
        /// Anti-aliasing and high-quality pixel offset are set for the rounded shape and the
        /// round-capped strokes, then restored in finally so the caller's Graphics keeps its modes.
        /// </summary>
        protected virtual void PaintCheckedState(Graphics g)
        {
            var oldSmoothingMode = g.SmoothingMode;
            var oldPixelOffsetMode = g.PixelOffsetMode;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                var rect = this.GetCheckRect();
                // Passes false because focus is already handled here: a focused item takes the
                // focused border color for the whole filled square.
                var foreColor = this.Focused ? StiUX.GetCheckBorderFocused(this.ControlTheme) : this.GetCheckForeground(false);

                using (var path = StiRoundedRectangleCreator.Create(rect, StiUX.DefaultCheckBoxCornerRadius))
                {
                    StiDrawing.FillPath(g, foreColor, path);
                }

                // The checkmark is drawn inside the square, inset by StiScaleUI.I4 on each side.
                rect.Inflate(-StiScaleUI.I4, -StiScaleUI.I4);

                using (var pen = new Pen(this.GetCheckBackground()))
                {
                    // For a 10x10 inner area at (0,0), the mark runs from (0,7) down to (5,10) and
                    // up to (10,0). It uses the check background color, so it looks cut out of the
                    // filled square.
                    var point1 = new PointF(rect.X, rect.Y + rect.Height * 0.7f);
                    var point2 = new PointF(rect.X + rect.Width * 0.5f, rect.Bottom);
                    var point3 = new PointF(rect.Right, rect.Y);

                    pen.Width = StiScaleUI.I2;
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;

                    g.DrawLine(pen, point1, point2);
                    g.DrawLine(pen, point2, point3);
                }
            }
            finally
            {
                g.PixelOffsetMode = oldPixelOffsetMode;
                g.SmoothingMode = oldSmoothingMode;
            }
        }

        /// <summary>
        /// Fills the rounded square with the border color, then covers its inside with the check
        /// background, leaving only a ring.
        /// </summary>
        protected virtual void PaintUncheckedState(Graphics g)
        {
            var oldSmoothingMode = g.SmoothingMode;
            var oldPixelOffsetMode = g.PixelOffsetMode;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                var rect = this.GetCheckRect();
                var backColor = this.Focused ? StiUX.GetCheckBorderFocused(this.ControlTheme) : this.GetCheckForeground(false);

                using (var path = StiRoundedRectangleCreator.Create(rect, StiUX.DefaultCheckBoxCornerRadius))
                {
                    StiDrawing.FillPath(g, backColor, path);
                }

                // The ring is 2 wide when focused and 1 otherwise. For a 16-wide square, the inner
                // fill is 12 or 14 wide.
                var size = this.Focused ? -StiScaleUI.I2 : -StiScaleUI.I1;
                rect.Inflate(size, size);
                StiDrawing.FillRectangle(g, this.GetCheckBackground(), rect);
            }
            finally
            {
                g.PixelOffsetMode = oldPixelOffsetMode;
                g.SmoothingMode = oldSmoothingMode;
            }
        }

        /// <summary>
        /// Same layering as the checked state, but with one horizontal stroke through the middle of
        /// the inset area instead of a checkmark.
        /// </summary>
        protected virtual void PaintIndeterminateState(Graphics g)
        {
            var oldSmoothingMode = g.SmoothingMode;
            var oldPixelOffsetMode = g.PixelOffsetMode;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                var rect = this.GetCheckRect();
                var foreColor = this.Focused ? StiUX.GetCheckBorderFocused(this.ControlTheme) : this.GetCheckForeground(false);

                using (var path = StiRoundedRectangleCreator.Create(rect, StiUX.DefaultCheckBoxCornerRadius))
                {
                    StiDrawing.FillPath(g, foreColor, path);
                }

                rect.Inflate(-StiScaleUI.I4, -StiScaleUI.I4);

                using (var pen = new Pen(this.GetCheckBackground()))
                {
                    var point1 = new PointF(rect.X, rect.Y + rect.Height * 0.5f);
                    var point2 = new PointF(rect.Right, rect.Y + rect.Height * 0.5f);

                    pen.Width = StiScaleUI.I2;
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;

                    g.DrawLine(pen, point1, point2);
                }
            }
            finally
            {
                g.PixelOffsetMode = oldPixelOffsetMode;
                g.SmoothingMode = oldSmoothingMode;
            }
        }

        protected virtual void PaintText(Graphics g, Font font)
        {
            // Null, empty or whitespace-only text draws nothing.
            if (string.IsNullOrWhiteSpace(this.Text)) return;

            var foreColor = this.GetForegroundColor();
            var useMnemonic = true;
            var textAlign = ContentAlignment.MiddleLeft;
            // Mnemonic handling is on, so a '&' in Text marks an underlined access key. The text
            // is left-aligned and vertically centered, and drawn with GDI TextRenderer rather than
            // Graphics.DrawString.
            var flags = StiButtonHelper.GetTextWordWrapping(useMnemonic) | StiButtonHelper.GetTextAlign(textAlign);
            var textRect = this.GetTextRect();
            TextRenderer.DrawText(g, this.Text, font, textRect, foreColor, flags);
        }

        protected virtual Color GetForegroundColor()
        {
            if (!this.Enabled) return StiUX.GetButtonForegroundDisabled(this.ControlTheme);
            return StiFillHelper.GetColor(this.ForeFill, this.ControlTheme);
        }

        /// <summary>
        /// Checked in order: disabled, then checked, then focused, then the default border.
        /// </summary>
        protected virtual Color GetBorderColor()
        {
            if (!this.Enabled) return StiUX.GetButtonBorderDisabled(this.ControlTheme);
            if (this.Checked) return StiUX.GetButtonBorderChecked(this.ControlTheme);
            if (this.Focused) return StiUX.GetButtonBorderFocused(this.ControlTheme);
            return StiUX.GetButtonBorder(this.ControlTheme);
        }

        protected virtual Color GetCheckBackground()
        {
            // Hover switches to the hover background. This color is used both for inner fills and
            // for the check and dash strokes.
            if (this.IsMouseOver) return StiUX.GetCheckBackgroundMouseOver(this.ControlTheme);
            return StiUX.GetCheckBackground(this.ControlTheme);
        }

        /// <summary>
        /// Checked in order: disabled, then focused (only when allowFocused is true), then hover,
        /// then normal. The painters here pass false and handle focus themselves.
        /// </summary>
        protected virtual Color GetCheckForeground(bool allowFocused)
        {
            if (!this.Enabled) return StiUX.GetCheckBorderDisabled(this.ControlTheme);
            if (this.Focused && allowFocused) return StiUX.GetCheckBorderFocused(this.ControlTheme);
            if (this.IsMouseOver) return StiUX.GetCheckBorderMouseOver(this.ControlTheme);
            return StiUX.GetCheckBorder(this.ControlTheme);
        }

        protected virtual Rectangle GetCheckRect()
        {
            // The square sits at the left of Bounds, vertically centered. An item 20 tall with a
            // size of 14 puts its top 3 below Bounds.Y, by integer division.
            var size = StiUX.DefaultCheckBoxSize;
            var rect = this.Bounds;
            return new Rectangle(rect.X, rect.Y + (rect.Height - size) / 2, size, size);
        }

        protected virtual Rectangle GetTextRect()
        {
            var rect = this.Bounds;
            var checkBounds = this.GetCheckRect();
            // The text starts StiScaleUI.I1 right of the check, and its width shrinks by the
            // check's width.
            rect.X = checkBounds.Right + StiScaleUI.I1;
            rect.Width -= checkBounds.Width;
            return rect;
        }
    }
}
