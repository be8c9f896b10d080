using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the control elements of a dashboard (list boxes, combo boxes, buttons,
    /// the action buttons of the viewer): the plain, selected, hot (under the mouse) and hot selected
    /// states of their text, back and glyphs, and their separators.
    /// </summary>
    public class StiControlElementStyle : StiBaseStyle
    {
        #region Properties
        public StiElementStyleIdent Ident { get; }

        /// <summary>
        /// The name of the style in the galleries.
        /// </summary>
        public virtual string LocalizedName => StiLocalization.Get("PropertyEnum", "StiElementStyleIdent" + Ident);

        public Color ForeColor { get; set; }

        public Color BackColor { get; set; }

        public Color GlyphColor { get; set; }

        public Color SelectedForeColor { get; set; }

        public Color SelectedBackColor { get; set; }

        public Color SelectedGlyphColor { get; set; }

        public Color HotForeColor { get; set; }

        public Color HotBackColor { get; set; }

        public Color HotGlyphColor { get; set; }

        public Color HotSelectedForeColor { get; set; }

        public Color HotSelectedBackColor { get; set; }

        public Color HotSelectedGlyphColor { get; set; }

        public Color SeparatorColor { get; set; }
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
        }

        /// <summary>
        /// A control element takes the built-in style of the ident.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var element = component as IStiControlElement;
            if (element == null) return;

            element.Style = Ident;
            element.CustomStyleName = string.Empty;
        }

        /// <summary>
        /// The style of the ident: the dark styles draw light text on dark backs, the light ones dark
        /// text on white, each with its accent as the selected back.
        /// </summary>
        public static StiControlElementStyle Get(StiElementStyleIdent ident)
        {
            switch (ident)
            {
                case StiElementStyleIdent.Dark:
                case StiElementStyleIdent.Black:
                case StiElementStyleIdent.DarkTransparent:
                    return Dark(ident, Color.FromArgb(51, 51, 51), Color.FromArgb(0, 120, 215));

                case StiElementStyleIdent.DarkTurquoise:
                    return Dark(ident, Color.FromArgb(35, 94, 109), Color.FromArgb(0, 206, 209));

                case StiElementStyleIdent.Office2013DarkBlue:
                    return Dark(ident, Color.FromArgb(17, 51, 68), Color.FromArgb(240, 98, 30));

                case StiElementStyleIdent.Office2013:
                    return Light(ident, Color.FromArgb(68, 114, 196));

                case StiElementStyleIdent.AliceBlue:
                    return Light(ident, Color.FromArgb(70, 130, 180));

                case StiElementStyleIdent.VividWithShadows:
                    return Light(ident, Color.FromArgb(240, 98, 30));

                default:
                    return Light(ident, Color.FromArgb(0, 120, 215));
            }
        }

        private static StiControlElementStyle Light(StiElementStyleIdent ident, Color accent)
        {
            return new StiControlElementStyle(ident)
            {
                ForeColor = Color.FromArgb(50, 50, 50),
                BackColor = Color.White,
                GlyphColor = Color.FromArgb(110, 110, 110),
                SelectedForeColor = Color.White,
                SelectedBackColor = accent,
                SelectedGlyphColor = Color.White,
                HotForeColor = Color.FromArgb(50, 50, 50),
                HotBackColor = Color.FromArgb(230, 230, 230),
                HotGlyphColor = Color.FromArgb(50, 50, 50),
                HotSelectedForeColor = Color.White,
                HotSelectedBackColor = Color.FromArgb(220, accent),
                HotSelectedGlyphColor = Color.White,
                SeparatorColor = Color.FromArgb(220, 220, 220)
            };
        }

        private static StiControlElementStyle Dark(StiElementStyleIdent ident, Color back, Color accent)
        {
            return new StiControlElementStyle(ident)
            {
                ForeColor = Color.FromArgb(230, 230, 230),
                BackColor = back,
                GlyphColor = Color.FromArgb(200, 200, 200),
                SelectedForeColor = Color.White,
                SelectedBackColor = accent,
                SelectedGlyphColor = Color.White,
                HotForeColor = Color.White,
                HotBackColor = Color.FromArgb(31, 31, 31),
                HotGlyphColor = Color.White,
                HotSelectedForeColor = Color.White,
                HotSelectedBackColor = Color.FromArgb(220, accent),
                HotSelectedGlyphColor = Color.White,
                SeparatorColor = Color.FromArgb(80, 80, 80)
            };
        }

        /// <summary>
        /// Draws the tile of the style in a gallery: a list of three items on the style's back, the second selected (a
        /// style made by its ident alone draws with the colors of the ident).
        /// </summary>
        public virtual void DrawStyleForGallery(Graphics g, Rectangle rect)
        {
            var colors = BackColor.IsEmpty ? Get(Ident) : this;
            using (var brush = new SolidBrush(colors.BackColor))
                g.FillRectangle(brush, rect);

            var itemHeight = System.Math.Max(1, rect.Height / 3);
            using (var brush = new SolidBrush(colors.SelectedBackColor))
                g.FillRectangle(brush, rect.X, rect.Y + itemHeight, rect.Width, itemHeight);

            using (var font = new Font("Arial", 8f))
            using (var format = new StringFormat { LineAlignment = StringAlignment.Center })
            {
                for (var index = 0; index < 3; index++)
                {
                    using (var brush = new SolidBrush(index == 1 ? colors.SelectedForeColor : colors.ForeColor))
                        g.DrawString("Item " + (index + 1), font, brush, new Rectangle(rect.X + 4, rect.Y + index * itemHeight, rect.Width - 4, itemHeight), format);
                }
            }

            using (var pen = new Pen(colors.SeparatorColor))
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }
        #endregion

        public StiControlElementStyle(StiElementStyleIdent ident)
        {
            Ident = ident;
        }
    }
}
