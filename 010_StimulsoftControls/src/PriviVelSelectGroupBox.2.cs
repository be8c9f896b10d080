/*
 * Paints a collapsible group box whose header is a light grey strip holding a grey caption and a
 * collapse glyph, with both mirrored for right-to-left layouts. All header measurements are
 * design-time pixel values scaled by StiScaleUI and rounded up. HeaderSize reports the same
 * 24-unit height that OnPaint fills, so the base layout and the painted strip line up. OnPaint
 * draws the background first, then the caption, and then calls the base DrawCollapse, which places
 * the glyph using GetCollapseRectangle.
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

        /// <summary>
        /// Kept equal to the strip height painted in OnPaint, so changing one without the other
        /// misaligns the header.
        /// </summary>
        [Browsable(false)]
        public override int HeaderSize => (int)Math.Ceiling(24 * StiScaleUI.Y);

        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;

            #region Backgroud
            using (var backBrush = new SolidBrush(Color.FromArgb(255, 238, 238, 238)))
            {
                g.FillRectangle(backBrush, 0, 0, Width, (int)Math.Ceiling(24 * StiScaleUI.Y));
            }
            #endregion

            #region Text 
            if (this.Text.Length > 0)
            {
                // The caption is inset by m from the leading edge to clear the collapse glyph. At
                // a 1.5 scale, m is 36, the strip is 36 high, and the text width is Width minus
                // 45.
                var m = (int)Math.Ceiling(24 * StiScaleUI.X);

                var r = this.ClientRectangle;
                var tr = r;
                tr.Width = Width - (int)Math.Ceiling(30 * StiScaleUI.X);
                tr.Height = (int)Math.Ceiling(24 * StiScaleUI.Y);

                // In right-to-left mode the inset is measured from the right edge, so the caption
                // ends m pixels before it.
                if (this.RightToLeft == RightToLeft.Yes)
                    tr.X = r.Right - tr.Width - m;
                else
                    tr.X += m;

                using (var font = new Font("Arial", 10))
                using (var backBrush = new SolidBrush(Color.FromArgb(255, 136, 136, 136)))
                using (var stringRight = new StringFormat())
                {
                    stringRight.FormatFlags = StringFormatFlags.NoWrap;
                    stringRight.Trimming = StringTrimming.EllipsisCharacter;
                    stringRight.Alignment = StringAlignment.Near;
                    stringRight.LineAlignment = StringAlignment.Center;
                    // Show makes an ampersand underline the next character instead of being drawn
                    // as text.
                    stringRight.HotkeyPrefix = HotkeyPrefix.Show;

                    if (this.RightToLeft == RightToLeft.Yes) stringRight.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

                    g.DrawString(this.Text, font, backBrush, tr, stringRight);
                }
            }
            #endregion

            #region Collapse
            this.DrawCollapse(g);
            #endregion
        }

        /// <summary>
        /// The glyph is a 10-unit square inset 7 units from the top and from the leading edge. In
        /// right-to-left mode its left side sits 17 units from the right edge, which gives the same
        /// 7-unit margin there.
        /// </summary>
        protected override Rectangle GetCollapseRectangle()
        {
            if (this.RightToLeft != RightToLeft.Yes)
                return new Rectangle((int)Math.Ceiling(7 * StiScaleUI.X), (int)Math.Ceiling(7 * StiScaleUI.Y), (int)Math.Ceiling(10 * StiScaleUI.X), (int)Math.Ceiling(10 * StiScaleUI.Y));
            else
                return new Rectangle(this.Width - (int)Math.Ceiling(17 * StiScaleUI.X), (int)Math.Ceiling(7 * StiScaleUI.Y), (int)Math.Ceiling(10 * StiScaleUI.X), (int)Math.Ceiling(10 * StiScaleUI.Y));
        }
    }
}
