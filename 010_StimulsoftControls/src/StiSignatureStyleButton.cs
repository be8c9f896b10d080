/*
 * A flat button that previews a signature style by drawing a full name and initials in that
 * style's font. The mouse handlers keep pressed and hover flags and repaint. OnPaint fills the
 * background by state, draws a left bar when IsChecked is set, then lays the two strings side by
 * side with a small vertical shift that depends on the style. UpdateText replaces both strings and
 * repaints; when both are empty, a localized placeholder and "FN" are shown instead.
 */
#region Using directives
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.SignatureFonts;
using Stimulsoft.Controls;
using Stimulsoft.Report.SignatureFonts;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace Stimulsoft.Controls
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public sealed class StiSignatureStyleButton : System.Windows.Forms.Button
    {
        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public StiSignatureStyle Style { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsChecked { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// Created once in the constructor at size 16, using the family returned for the style.
        /// </summary>
        Font currentFont;
        string fullName;
        string initials;
        bool isMouseOver;
        bool isPressed;
        bool even;
        #endregion

        #region Handlers
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            this.isPressed = true;
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            this.isPressed = false;
            this.Invalidate();
        }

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
            // Leaving also clears the pressed flag, so releasing the button outside it does not
            // leave it drawn as pressed.
            this.isPressed = false;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var clientRect = new Rectangle(0, 0, this.Width, this.Height);

            // Pressed takes priority over hover, and hover takes priority over the plain
            // background.
            Color back = StiUX.Background;
            if (this.isPressed)
                back = StiUX.ItemBackgroundPressed;
            else if (this.isMouseOver)
                back = StiUX.ItemBackgroundMouseOver;

            StiDrawing.FillRectangle(g, back, clientRect);

            if (this.IsChecked)
            {
                // A bar 3 units wide, inset 7 units from the left and the top. Its height is the
                // button height minus 14, so it is inset equally at the bottom.
                var indicatorRect = new Rectangle(StiScaleUI.I7, StiScaleUI.I7, StiScaleUI.I3, this.Height - StiScaleUI.I14);
                StiDrawing.FillRectangle(g, StiUX.TabHeaderSelection, indicatorRect);
            }

            string currFullName = this.fullName;
            string currInitials = this.initials;

            // The placeholder replaces both strings only when both are empty; if just one is
            // empty, only the other is drawn.
            if (string.IsNullOrEmpty(this.fullName) && string.IsNullOrEmpty(this.initials))
            {
                currFullName = StiLocalization.Get("PropertyMain", "FullName");
                currInitials = "FN";
            }

            float rectX = this.DisplayRectangle.X + StiScaleUI.XXI(22);
            float baseY = 0;
            // Script, Freehand and Heroic text is shifted down by 2, 5 and 4 scaled units; other
            // styles are not shifted.
            switch (this.Style)
            {
                case StiSignatureStyle.Script:
                    baseY = StiScaleUI.YYI(2);
                    break;
                case StiSignatureStyle.Freehand:
                    baseY = StiScaleUI.YYI(5);
                    break;
                case StiSignatureStyle.Heroic:
                    baseY = StiScaleUI.YYI(4);
                    break;
                default:
                    baseY = 0;
                    break;
            }

            if (!string.IsNullOrEmpty(currFullName))
            {
                var fullNameSize = g.MeasureString(currFullName, this.currentFont);

                using (var brush = new SolidBrush(StiUX.Foreground))
                {
                    // Centred vertically on the whole button height plus the style shift, drawn at
                    // the measured size of the string.
                    g.DrawString(currFullName,
                                    this.currentFont,
                                    brush,
                                    new RectangleF(rectX,
                                        this.DisplayRectangle.Y + baseY + (this.Size.Height - fullNameSize.Height) / 2,
                                        fullNameSize.Width,
                                        fullNameSize.Height));
                }

                // The initials start after the measured width of the full name plus a gap of 12
                // units.
                rectX += fullNameSize.Width + StiScaleUI.XXI(12);
            }

            if (!string.IsNullOrEmpty(currInitials))
            {
                var initialSize = g.MeasureString(currInitials, this.currentFont);

                using (var brush = new SolidBrush(StiUX.Foreground))
                {
                    g.DrawString(currInitials,
                                    this.currentFont,
                                    brush,
                                    new RectangleF(rectX,
                                        this.DisplayRectangle.Y + baseY + (this.Size.Height - initialSize.Height) / 2,
                                        initialSize.Width,
                                        initialSize.Height));
                }
            }
        }
        #endregion

        private Rectangle GetClientRect()
        {
            // Returns ClientRectangle shrunk by the control's Padding on every side.
            Rectangle clientRect = this.ClientRectangle;
            clientRect.X += this.Padding.Left;
            clientRect.Width -= this.Padding.Left + this.Padding.Right;
            clientRect.Y += this.Padding.Top;
            clientRect.Height -= this.Padding.Top + this.Padding.Bottom;
            return clientRect;
        }

        /// <summary>
        /// Either argument may be null or empty; the placeholder rule in OnPaint covers both.
        /// </summary>
        public void UpdateText(string fullName, string initials)
        {
            this.fullName = fullName;
            this.initials = initials;

            this.Invalidate();
        }

        /// <summary>
        /// Style and font are fixed here. Changing Style later alters only the vertical shift, not
        /// currentFont.
        /// </summary>
        public StiSignatureStyleButton(StiSignatureStyle style, bool even)
        {
            this.Style = style;
            this.even = even;
            this.currentFont = new Font(StiSignatureFontsHelper.GetFont(style), 16);
        }
    }
}
