/*
 * Paints a collapsible group box with its own header: a light gray band of scaled height, the
 * caption in gray on a single line, and the collapse glyph. Right-to-left layout mirrors both the
 * caption and the glyph. HeaderSize reports the same scaled 24-unit height as the painted band, so
 * the header the base class lays out and the header drawn here coincide. GetCollapseRectangle puts
 * the glyph near the leading edge of the header.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class PriviVelSelectGroupBox : StiGroupBox
    {
        public PriviVelSelectGroupBox() : base()
        {
            this.AllowCollapse = true;
        }

        [Browsable(false)]
        public override int HeaderSize => (int)Math.Ceiling(24 * StiScaleUI.Y);

        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, 238, 238, 238)))
                g.FillRectangle(brush, 0, 0, this.Width, (int)Math.Ceiling(24 * StiScaleUI.Y));

            if (this.Text.Length > 0)
            {
                // The margin clears the collapse glyph, which reaches 17 scaled units in from the
                // edge (a 7 offset plus a 10 width).
                int margin = (int)Math.Ceiling(24 * StiScaleUI.X);
                Rectangle textRect = ClientRectangle;
                textRect.Width = Width - (int)Math.Ceiling(30 * StiScaleUI.X);
                textRect.Height = (int)Math.Ceiling(24 * StiScaleUI.Y);
                // In right-to-left layout the text box is placed against the right edge, inset by
                // the margin; otherwise it is shifted right by the margin from the left edge.
                if (this.RightToLeft == RightToLeft.Yes)
                    textRect.X = ClientRectangle.Right - textRect.Width - margin;
                else
                    textRect.X += margin;

                using (Font font = new Font("Arial", 10))
                {
                    using (Brush textBrush = new SolidBrush(Color.FromArgb(255, 136, 136, 136)))
                    {
                        using (StringFormat sf = new StringFormat())
                        {
                            sf.FormatFlags = StringFormatFlags.NoWrap;
                            sf.Trimming = StringTrimming.EllipsisCharacter;
                            sf.Alignment = StringAlignment.Near;
                            sf.LineAlignment = StringAlignment.Center;
                            // A letter marked with an ampersand is drawn underlined instead of
                            // showing the ampersand itself.
                            sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

                            if (this.RightToLeft == RightToLeft.Yes)
                            {
                                sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                            }

                            g.DrawString(this.Text, font, textBrush, textRect, sf);
                        }
                    }
                }
            }
            // The glyph is drawn last, so it sits on top of the band and the caption.
            DrawCollapse(g);
        }

        #region Collapse
        protected override Rectangle GetCollapseRectangle()
        {
            // At scale 1 and left-to-right layout this is (7,7,10,10); in right-to-left layout
            // with Width 200 the x is 200-17=183.
            if (this.RightToLeft != RightToLeft.Yes)
                return new Rectangle((int)Math.Ceiling(7 * StiScaleUI.X), (int)Math.Ceiling(7 * StiScaleUI.Y), (int)Math.Ceiling(10 * StiScaleUI.X), (int)Math.Ceiling(10 * StiScaleUI.Y));

            return new Rectangle(this.Width - (int)Math.Ceiling(17 * StiScaleUI.X), (int)Math.Ceiling(7 * StiScaleUI.Y), (int)Math.Ceiling(10 * StiScaleUI.X), (int)Math.Ceiling(10 * StiScaleUI.Y));
        }
        #endregion
    }
}
