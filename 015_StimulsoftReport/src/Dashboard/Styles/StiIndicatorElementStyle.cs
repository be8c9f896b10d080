using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the indicator elements of a dashboard.
    /// </summary>
    public class StiIndicatorElementStyle : StiBaseStyle
    {
        #region Properties
        public StiElementStyleIdent Ident { get; }

        /// <summary>
        /// The name of the style in the galleries.
        /// </summary>
        public virtual string LocalizedName => StiLocalization.Get("PropertyEnum", "StiElementStyleIdent" + Ident);

        /// <summary>
        /// The tooltips of the elements of the style in the viewer: the back and text of its controls, square corners and
        /// a line of its separator color.
        /// </summary>
        public virtual Stimulsoft.Base.Drawing.StiBrush ToolTipBrush => new Stimulsoft.Base.Drawing.StiSolidBrush(StiControlElementStyle.Get(Ident).BackColor);

        public virtual Stimulsoft.Base.Drawing.StiBrush ToolTipTextBrush => new Stimulsoft.Base.Drawing.StiSolidBrush(StiControlElementStyle.Get(Ident).ForeColor);

        public virtual Stimulsoft.Base.Drawing.StiCornerRadius ToolTipCornerRadius => new Stimulsoft.Base.Drawing.StiCornerRadius();

        public virtual Stimulsoft.Base.Drawing.StiSimpleBorder ToolTipBorder => new Stimulsoft.Base.Drawing.StiSimpleBorder(
            Stimulsoft.Base.Drawing.StiBorderSides.All, StiControlElementStyle.Get(Ident).SeparatorColor, 1, Stimulsoft.Base.Drawing.StiPenStyle.Solid);
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
        }

        /// <summary>
        /// A indicator element takes the built-in style of the ident.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var element = component as IStiIndicatorElement;
            if (element == null) return;

            element.Style = Ident;
            element.CustomStyleName = string.Empty;
        }

        /// <summary>
        /// The color of a rising value in the galleries.
        /// </summary>
        protected virtual Color GalleryPositiveColor => Color.FromArgb(92, 184, 92);

        /// <summary>
        /// The color of the value's text in the galleries.
        /// </summary>
        protected virtual Color GalleryForeColor => StiControlElementStyle.Get(Ident).ForeColor;

        /// <summary>
        /// The back of the tile in the galleries.
        /// </summary>
        protected virtual Color GalleryBackColor => StiControlElementStyle.Get(Ident).BackColor;

        /// <summary>
        /// Draws the tile of the style in a gallery: a value with a rising arrow in the positive color (the glyph of
        /// the icons is not drawn: no icon font ships); on a dashboard or a screen the tile has the style's back.
        /// </summary>
        public virtual void DrawStyleForGallery(Graphics g, Rectangle rect, Stimulsoft.Report.Helpers.StiFontIcons icons, bool isDashboardPage, bool isScreenPage)
        {
            using (var brush = new SolidBrush(isDashboardPage || isScreenPage ? GalleryBackColor : Color.White))
                g.FillRectangle(brush, rect);

            var size = System.Math.Max(4, rect.Height / 3);
            var arrow = new[]
            {
                new Point(rect.X + 8, rect.Y + rect.Height / 2 + size / 2),
                new Point(rect.X + 8 + size, rect.Y + rect.Height / 2 + size / 2),
                new Point(rect.X + 8 + size / 2, rect.Y + rect.Height / 2 - size / 2)
            };
            using (var brush = new SolidBrush(GalleryPositiveColor))
                g.FillPolygon(brush, arrow);

            using (var font = new Font("Arial", 14f))
            using (var brush = new SolidBrush(GalleryForeColor))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString("75", font, brush, new Rectangle(rect.X + 8 + size, rect.Y, rect.Width - 8 - size, rect.Height), format);
        }
        #endregion

        public StiIndicatorElementStyle(StiElementStyleIdent ident)
        {
            Ident = ident;
        }
    }
}
