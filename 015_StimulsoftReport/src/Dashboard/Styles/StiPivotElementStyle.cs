using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// The colors of a style of the pivot elements of a dashboard.
    /// </summary>
    public class StiPivotElementStyle : StiBaseStyle
    {
        #region Properties
        public StiElementStyleIdent Ident { get; }

        /// <summary>
        /// The name of the style in the galleries.
        /// </summary>
        public virtual string LocalizedName => StiLocalization.Get("PropertyEnum", "StiElementStyleIdent" + Ident);

        /// <summary>
        /// The colors of the headers, the cells and the lines of the pivot: those of the control style of Ident.
        /// </summary>
        public virtual Color ColumnHeaderBackColor => StiControlElementStyle.Get(Ident).SelectedBackColor;

        public virtual Color ColumnHeaderForeColor => StiControlElementStyle.Get(Ident).SelectedForeColor;

        public virtual Color HotColumnHeaderBackColor => StiControlElementStyle.Get(Ident).HotSelectedBackColor;

        public virtual Color RowHeaderBackColor => Color.FromArgb(90, ColumnHeaderBackColor);

        public virtual Color RowHeaderForeColor => StiControlElementStyle.Get(Ident).ForeColor;

        public virtual Color HotRowHeaderBackColor => Color.FromArgb(150, ColumnHeaderBackColor);

        public virtual Color LineColor => StiControlElementStyle.Get(Ident).SeparatorColor;

        public virtual Color CellBackColor => StiControlElementStyle.Get(Ident).BackColor;

        public virtual Color CellForeColor => StiControlElementStyle.Get(Ident).ForeColor;

        public virtual Color AlternatingCellBackColor => CellBackColor;

        public virtual Color AlternatingCellForeColor => CellForeColor;

        public virtual Color SelectedCellBackColor => StiControlElementStyle.Get(Ident).SelectedBackColor;

        public virtual Color SelectedCellForeColor => StiControlElementStyle.Get(Ident).SelectedForeColor;
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
        }

        /// <summary>
        /// A pivot table element takes the built-in style of the ident.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var element = component as IStiPivotTableElement;
            if (element == null) return;

            element.Style = Ident;
            element.CustomStyleName = string.Empty;
        }

        /// <summary>
        /// The headers' back in the galleries (the style's accent).
        /// </summary>
        protected virtual Color GalleryHeaderColor => StiControlElementStyle.Get(Ident).SelectedBackColor;

        /// <summary>
        /// The cells' back in the galleries.
        /// </summary>
        protected virtual Color GalleryCellColor => StiControlElementStyle.Get(Ident).BackColor;

        /// <summary>
        /// Draws the tile of the style in a gallery: the column headers and the row headers of the pivot tinted with its
        /// color round its cells.
        /// </summary>
        public virtual void DrawStyleForGallery(Graphics g, Rectangle rect)
        {
            var rowHeight = System.Math.Max(1, rect.Height / 4);
            var columnWidth = System.Math.Max(1, rect.Width / 4);
            using (var brush = new SolidBrush(GalleryCellColor))
                g.FillRectangle(brush, rect);

            using (var brush = new SolidBrush(Color.FromArgb(90, GalleryHeaderColor)))
                g.FillRectangle(brush, rect.X, rect.Y, columnWidth, rect.Height);

            using (var brush = new SolidBrush(GalleryHeaderColor))
                g.FillRectangle(brush, rect.X, rect.Y, rect.Width, rowHeight);

            using (var pen = new Pen(Color.FromArgb(120, GalleryHeaderColor)))
            {
                for (var row = 1; row < 4; row++)
                    g.DrawLine(pen, rect.X, rect.Y + row * rowHeight, rect.Right, rect.Y + row * rowHeight);

                for (var column = 1; column < 4; column++)
                    g.DrawLine(pen, rect.X + column * columnWidth, rect.Y, rect.X + column * columnWidth, rect.Bottom);

                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
        }
        #endregion

        public StiPivotElementStyle(StiElementStyleIdent ident)
        {
            Ident = ident;
        }
    }
}
