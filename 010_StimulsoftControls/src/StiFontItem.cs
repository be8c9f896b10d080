/*
 * Represents one entry of the font picker list and draws it. A header item draws its label in bold
 * Arial 8. A font item splits the row in half: its display name goes on the left, and a sample of
 * the name in the font itself goes on the right, sized to fit the row height. ToString returns the
 * display name, which is the text the combo box shows.
 */
using Stimulsoft.Base;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    public class StiFontItem
    {
        #region Properties
        public string FontName  { get; set; }

        public string FontCultureName { get; set; }

        public float FontSize  { get; set; }

        public bool IsHeaderItem { get; set; }
        #endregion

        #region Methods
        internal void Draw(Graphics g, Rectangle rect, Color color)
        {
            if (this.IsHeaderItem)
            {
                using (var headerFont = new Font("Arial", 8, FontStyle.Bold))
                {
                    var flags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
                    TextRenderer.DrawText(g, this.FontCultureName, headerFont, rect, color, flags);
                }

                return;
            }

            // The left half holds the plain-text name, the right half the font sample.
            var textRect = new Rectangle(rect.X, rect.Y, rect.Width / 2, rect.Height);
            var fontRect = new Rectangle(textRect.Right, rect.Y, rect.Width / 2, rect.Height);

            var flagsText = TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;

            using (var textFont = new Font("Arial", 8))
            {
                TextRenderer.DrawText(g, this.FontCultureName, textFont, textRect, color, flagsText);
            }

            var styles = new[]
            {
                FontStyle.Regular,
                FontStyle.Bold,
                FontStyle.Italic,
                FontStyle.Bold | FontStyle.Italic
            };

            // The family is searched in order: the shared font collection,
            // StiFontBox.FontCollection, StiFontBox.FontFamilies, then the system families. If
            // none matches, only the left-hand name is drawn.
            FontFamily family = Base.StiFontCollection.GetFontFamily(this.FontName, FontStyle.Regular, true);
            if (family == null)
            {
                family = StiFontBox.FontCollection?.Families?.FirstOrDefault(f => f.Name == this.FontName);
            }

            if (family == null)
            {
                family = StiFontBox.FontFamilies?.FirstOrDefault(f => f.Name == this.FontName);
            }

            if (family == null)
            {
                family = FontFamily.Families.FirstOrDefault(x => x.Name.Equals(this.FontName));
            }

            if (family == null) return;

            foreach (var style in styles)
            {
                // Only the first style the family supports is drawn, in the order regular, bold,
                // italic, bold italic.
                if (family.IsStyleAvailable(style))
                {
                    float fontSize = 1;
                    float fontHeight = 1;

                    // Grows the size from 2 until the rounded measured height reaches the row
                    // height minus I4, then steps back one. For a 20-pixel row with I4 = 4, the
                    // loop stops at the first size measuring 16 or more, and the size just below
                    // it is used.
                    while (Math.Round(fontHeight) < fontRect.Height - StiScaleUI.I4)
                    {
                        fontSize++;
                        using (var testFont = new Font(family, fontSize, style))
                        {
                            fontHeight = g.MeasureString(this.FontCultureName, testFont).Height;
                        }
                    }

                    fontSize--;

                    using (var font = new Font(family, fontSize, style))
                    {
                        fontHeight = g.MeasureString(this.FontCultureName, font).Height;
                        // The rect height is shrunk to the measured text height, so the sample is
                        // vertically centred within that height starting at the row's top.
                        fontRect.Height = (int)Math.Round(fontHeight);
                        TextRenderer.DrawText(g, this.FontCultureName, font, fontRect, color, flagsText);
                    }

                    break;
                }
            }
        }
        #endregion


        public override string ToString()
        {
            return this.FontCultureName;
        }
    }
}
