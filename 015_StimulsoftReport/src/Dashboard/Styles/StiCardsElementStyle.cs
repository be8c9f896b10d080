using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the cards elements of a dashboard.
    /// </summary>
    public class StiCardsElementStyle : StiBaseStyle
    {
        #region Properties
        public StiElementStyleIdent Ident { get; }

        /// <summary>
        /// The name of the style in the galleries.
        /// </summary>
        public virtual string LocalizedName => StiLocalization.Get("PropertyEnum", "StiElementStyleIdent" + Ident);
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
        }

        /// <summary>
        /// A cards element takes the built-in style of the ident.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var element = component as IStiCardsElement;
            if (element == null) return;

            element.Style = Ident;
            element.CustomStyleName = string.Empty;
        }

        /// <summary>
        /// The cards' back in the galleries.
        /// </summary>
        protected virtual Color GalleryBackColor => StiControlElementStyle.Get(Ident).BackColor;

        /// <summary>
        /// The cards' border in the galleries.
        /// </summary>
        protected virtual Color GalleryLineColor => StiControlElementStyle.Get(Ident).SeparatorColor;

        /// <summary>
        /// The colors of the cards' bars in the galleries.
        /// </summary>
        protected virtual Color[] GallerySeriesColors
        {
            get
            {
                var accent = StiControlElementStyle.Get(Ident).SelectedBackColor;
                return new[] { accent, Color.FromArgb(160, accent), Color.FromArgb(90, accent) };
            }
        }

        /// <summary>
        /// Draws the tile of the style in a gallery: three cards side by side, each with a bar of one of its colors.
        /// </summary>
        public virtual void DrawStyleForGallery(Graphics g, Rectangle rect)
        {
            var colors = GallerySeriesColors;
            var width = rect.Width / 3;
            for (var index = 0; index < 3; index++)
            {
                var card = new Rectangle(rect.X + index * width + 2, rect.Y + 2, width - 4, rect.Height - 4);
                using (var brush = new SolidBrush(GalleryBackColor))
                    g.FillRectangle(brush, card);

                using (var brush = new SolidBrush(colors.Length == 0 ? GalleryLineColor : colors[index % colors.Length]))
                    g.FillRectangle(brush, card.X + 3, card.Bottom - card.Height / 3, card.Width - 6, card.Height / 4);

                using (var pen = new Pen(GalleryLineColor))
                    g.DrawRectangle(pen, card.X, card.Y, card.Width - 1, card.Height - 1);
            }
        }
        #endregion

        public StiCardsElementStyle(StiElementStyleIdent ident)
        {
            Ident = ident;
        }
    }
}
