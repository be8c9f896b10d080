/*
 * Implements a multi-edit box whose content area shows a single glyph from the icon font instead
 * of text. ImageIcon and ImageIconColor repaint on change, and PaintContent draws the glyph
 * whenever ImageIcon has a value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiIconBox : StiMultiEditBox
    {
        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiFontIcons? ImageIcon
        {
            get
            {
                return this.imageIcon;
            }
            set
            {
                if (this.imageIcon != value)
                {
                    this.imageIcon = value;
                    this.Invalidate();
                }
            }
        }
        private StiFontIcons? imageIcon;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color ImageIconColor
        {
            get
            {
                return this.imageIconColor;
            }
            set
            {
                if (this.imageIconColor != value)
                {
                    this.imageIconColor = value;
                    this.Invalidate();
                }
            }
        }
        private Color imageIconColor = Color.Empty;
        #endregion

        protected override void PaintContent(PaintEventArgs p)
        {
            // This override replaces the base content drawing entirely, so without an icon the
            // content area stays empty.
            if (!this.ImageIcon.HasValue) return;

            var g = p.Graphics;

            var rect = this.GetContentRect();
            // The original text rendering hint is saved and restored in finally, because the
            // Graphics object is shared with the rest of the paint pass.
            var mode = g.TextRenderingHint;
            // Shrinks the content rect by I1 on every side so the glyph does not touch the border.
            rect.Inflate(-StiScaleUI.I1, -StiScaleUI.I1);

            try
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                using (var fontFamily = StiFontIconsHelper.GetFontFamilyIcons())
                {
                    using (var brush = new SolidBrush(this.ImageIconColor))
                    {
                        using (var font = new Font(fontFamily, 13))
                        {
                            using (var format = new StringFormat())
                            {
                                // The glyph is drawn at a fixed size of 13 in the icon font, from
                                // the top-left of the shrunken rect with default string
                                // formatting.
                                g.DrawString(StiFontIconsHelper.GetContent(this.imageIcon.GetValueOrDefault()), font, brush, rect, format);
                            }
                        }
                    }
                }
            }
            finally
            {
                g.TextRenderingHint = mode;
            }
        }
    }
}
