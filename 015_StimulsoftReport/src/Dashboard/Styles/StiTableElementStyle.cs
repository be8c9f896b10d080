using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the table elements of a dashboard.
    /// </summary>
    public class StiTableElementStyle : StiBaseStyle, IStiCellIndicatorStyle
    {
        #region Properties
        public StiElementStyleIdent Ident { get; }

        /// <summary>
        /// The name of the style in the galleries.
        /// </summary>
        public virtual string LocalizedName => StiLocalization.Get("PropertyEnum", "StiElementStyleIdent" + Ident);

        /// <summary>
        /// The header's back, fore and hovered back colors and the grid's color of the tables of the style (the
        /// style's accent, as its gallery tile shows them).
        /// </summary>
        public virtual Color HeaderBackColor => StiControlElementStyle.Get(Ident).SelectedBackColor;

        public virtual Color HeaderForeColor => StiControlElementStyle.Get(Ident).SelectedForeColor;

        public virtual Color HotHeaderBackColor => StiControlElementStyle.Get(Ident).HotSelectedBackColor;

        public virtual Color LineColor => StiControlElementStyle.Get(Ident).SeparatorColor;

        /// <summary>
        /// The cells' back and fore colors (plain, every second row, selected) of the tables of the style.
        /// </summary>
        public virtual Color CellBackColor => StiControlElementStyle.Get(Ident).BackColor;

        public virtual Color CellForeColor => StiControlElementStyle.Get(Ident).ForeColor;

        public virtual Color AlternatingCellBackColor => CellBackColor;

        public virtual Color AlternatingCellForeColor => StiControlElementStyle.Get(Ident).ForeColor;

        public virtual Color SelectedCellForeColor => StiControlElementStyle.Get(Ident).SelectedForeColor;

        public virtual Color SelectedCellBackColor => StiControlElementStyle.Get(Ident).SelectedBackColor;

        /// <summary>
        /// The back and fore colors of the footer under the table (its page buttons): those of its cells.
        /// </summary>
        public virtual Color FooterBackColor => CellBackColor;

        public virtual Color FooterForeColor => CellForeColor;

        /// <summary>
        /// The data bars of the cells: positive values in the style's accent, negative ones red, and where they overlap.
        /// </summary>
        public virtual Color CellDataBarsPositive => StiControlElementStyle.Get(Ident).SelectedBackColor;

        public virtual Color CellDataBarsNegative => Color.FromArgb(0xFF, 0xD9, 0x53, 0x4F);

        public virtual Color CellDataBarsOverlapped => Color.FromArgb(0xFF, 0x7F, 0x7F, 0x7F);

        /// <summary>
        /// The indicators of the cells: rising green, falling red, level amber.
        /// </summary>
        public virtual Color CellIndicatorPositive => Color.FromArgb(0xFF, 0x5C, 0xB8, 0x5C);

        public virtual Color CellIndicatorNegative => Color.FromArgb(0xFF, 0xD9, 0x53, 0x4F);

        public virtual Color CellIndicatorNeutral => Color.FromArgb(0xFF, 0xF0, 0xAD, 0x4E);

        /// <summary>
        /// The sparklines of the cells (the style's accent) and the win/loss columns.
        /// </summary>
        public virtual Color CellSparkline => StiControlElementStyle.Get(Ident).SelectedBackColor;

        public virtual Color CellWinLossPositive => CellIndicatorPositive;

        public virtual Color CellWinLossNegative => CellIndicatorNegative;
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
        }

        /// <summary>
        /// A table element takes the built-in style of the ident.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var element = component as IStiTableElement;
            if (element == null) return;

            element.Style = Ident;
            element.CustomStyleName = string.Empty;
        }

        /// <summary>
        /// The header's back in the galleries (the style's accent).
        /// </summary>
        protected virtual Color GalleryHeaderColor => StiControlElementStyle.Get(Ident).SelectedBackColor;

        /// <summary>
        /// The rows' back in the galleries.
        /// </summary>
        protected virtual Color GalleryDataColor => StiControlElementStyle.Get(Ident).BackColor;

        /// <summary>
        /// The grid's color in the galleries.
        /// </summary>
        protected virtual Color GalleryLineColor => StiControlElementStyle.Get(Ident).SeparatorColor;

        /// <summary>
        /// Draws the tile of the style in a gallery: a header row over four rows of data, every second one tinted.
        /// </summary>
        public virtual void DrawStyleForGallery(Graphics g, Rectangle rect)
        {
            var rowHeight = System.Math.Max(1, rect.Height / 5);
            using (var brush = new SolidBrush(GalleryDataColor))
                g.FillRectangle(brush, rect);

            using (var brush = new SolidBrush(GalleryHeaderColor))
                g.FillRectangle(brush, rect.X, rect.Y, rect.Width, rowHeight);

            using (var brush = new SolidBrush(Color.FromArgb(40, GalleryHeaderColor)))
            {
                for (var row = 2; row < 5; row += 2)
                    g.FillRectangle(brush, rect.X, rect.Y + row * rowHeight, rect.Width, rowHeight);
            }

            using (var pen = new Pen(GalleryLineColor))
            {
                for (var row = 1; row < 5; row++)
                    g.DrawLine(pen, rect.X, rect.Y + row * rowHeight, rect.Right, rect.Y + row * rowHeight);

                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
        }
        #endregion

        public StiTableElementStyle(StiElementStyleIdent ident)
        {
            Ident = ident;
        }
    }
}
