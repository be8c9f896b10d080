using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the cards elements of a dashboard.
    /// </summary>
    public class StiCardsElementStyle : StiBaseStyle, IStiCellIndicatorStyle
    {
        #region Properties
        public StiElementStyleIdent Ident { get; }

        /// <summary>
        /// The name of the style in the galleries.
        /// </summary>
        public virtual string LocalizedName => StiLocalization.Get("PropertyEnum", "StiElementStyleIdent" + Ident);

        /// <summary>
        /// The cards' lines and the cells' colors: as the tables of the same style draw them.
        /// </summary>
        public virtual Color LineColor => StiControlElementStyle.Get(Ident).SeparatorColor;

        public virtual Color CellBackColor => StiControlElementStyle.Get(Ident).BackColor;

        public virtual Color CellForeColor => StiControlElementStyle.Get(Ident).ForeColor;

        public virtual Color CellDataBarsPositive => StiControlElementStyle.Get(Ident).SelectedBackColor;

        public virtual Color CellDataBarsNegative => Color.FromArgb(0xFF, 0xD9, 0x53, 0x4F);

        public virtual Color CellDataBarsOverlapped => Color.FromArgb(0xFF, 0x7F, 0x7F, 0x7F);

        public virtual Color CellIndicatorPositive => Color.FromArgb(0xFF, 0x5C, 0xB8, 0x5C);

        public virtual Color CellIndicatorNegative => Color.FromArgb(0xFF, 0xD9, 0x53, 0x4F);

        public virtual Color CellIndicatorNeutral => Color.FromArgb(0xFF, 0xF0, 0xAD, 0x4E);

        public virtual Color CellSparkline => StiControlElementStyle.Get(Ident).SelectedBackColor;

        public virtual Color CellWinLossPositive => CellIndicatorPositive;

        public virtual Color CellWinLossNegative => CellIndicatorNegative;

        /// <summary>
        /// The colors of the cards' series, one for each in turn.
        /// </summary>
        public virtual Color[] SeriesColors => GallerySeriesColors;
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
