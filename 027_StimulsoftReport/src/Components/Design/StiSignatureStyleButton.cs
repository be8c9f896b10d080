/*
 * A flat, owner-painted button that previews one signature style by drawing a full name and
 * initials in the font tied to that style. The mouse handlers only flip the pressed and hover
 * flags and request a repaint; OnPaint then picks the background from those flags. UpdateText sets
 * the strings that are shown, and localized placeholder text is drawn when both are null or empty.
 * The font is built once, in the constructor, from the style.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.SignatureFonts;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SignatureFonts;

namespace Stimulsoft.Report.Components.Design
{
    [ToolboxItem(false)]
    [Browsable(false)]
    internal class StiSignatureStyleButton : Button
    {
        #region Fields
        /// <summary>
        /// Built in the constructor from Style and used both to measure and to draw each string.
        /// </summary>
        private Font currentFont;
        private string fullName;
        private string initials;
        private bool isMouseOver;
        private bool isPressed;
        #endregion

        #region Properties
        public StiSignatureStyle Style { get; set; }
        #endregion

        #region Methods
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
            // Pressed is cleared here as well, so dragging off the button while the mouse is held
            // shows the normal background before any mouse-up arrives.
            this.isPressed = false;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);

            // Pressed takes priority over hover. In the dark UI the StiUX colors are used;
            // otherwise the Office 2013 blue colors are used.
            if (this.isPressed)
                StiDrawing.FillRectangle(g, StiUX.IsDark ? StiUX.ItemBackgroundPressed : StiStyleOffice2013Blue.ColorButtonPressed, rect);

            else if (this.isMouseOver)
                StiDrawing.FillRectangle(g, StiUX.IsDark ? StiUX.ItemBackgroundMouseOver : StiStyleOffice2013Blue.ColorButtonButtonMouseOver, rect);

            else
                StiDrawing.FillRectangle(g, StiUX.Background, rect);

            string textFullName = this.fullName;
            string textInitials = this.initials;

            // Placeholders appear only when both values are empty. If just one is set, the other
            // is skipped and not replaced.
            if (string.IsNullOrEmpty(this.fullName) && string.IsNullOrEmpty(this.initials))
            {
                textFullName = StiLocalization.Get("Signature", "FullName");
                textInitials = StiLocalization.Get("Signature", "InitialsSimple");
            }

            // Horizontal cursor for drawing. It starts 12 scaled units in from the client area's
            // left edge.
            float left = this.DisplayRectangle.X + StiScale.XXI(12);

            if (!string.IsNullOrEmpty(textFullName))
            {
                var size = g.MeasureString(textFullName, this.currentFont);
                using (var brush = new SolidBrush(StiUX.Foreground))
                {
                    // Centers the text vertically. For example, a height of 40 and a text height
                    // of 26 give a top of DisplayRectangle.Y + 7.
                    g.DrawString(textFullName, this.currentFont, brush, new RectangleF(left, this.DisplayRectangle.Y + (this.Size.Height - size.Height) / 2, size.Width, size.Height));
                }
                // Moves past the name plus a 12-unit gap, so the initials follow on the same line.
                // When the name is empty, the initials start at the first position.
                left += size.Width + StiScale.XXI(12);
            }

            if (!string.IsNullOrEmpty(textInitials))
            {
                var size = g.MeasureString(textInitials, this.currentFont);
                using (var brush = new SolidBrush(StiUX.Foreground))
                {
                    g.DrawString(textInitials, this.currentFont, brush, new RectangleF(left, this.DisplayRectangle.Y + (this.Size.Height - size.Height) / 2, size.Width, size.Height));
                }
            }
        }

        /// <summary>
        /// Stores the new values and invalidates, so the next paint shows them, or the placeholders
        /// if both are empty.
        /// </summary>
        public void UpdateText(string fullName, string initials)
        {
            this.fullName = fullName;
            this.initials = initials;
            this.Invalidate();
        }
        #endregion

        public StiSignatureStyleButton(StiSignatureStyle style)
        {
            this.Style = style;
            // Uses size 16 in the Font constructor's default unit, points. The helper maps the
            // style to a font family.
            this.currentFont = new Font(StiSignatureFontsHelper.GetFont(style), 16);
        }
    }
}
