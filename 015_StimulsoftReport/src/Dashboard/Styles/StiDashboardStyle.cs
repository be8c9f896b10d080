using System.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// A built-in style of a dashboard page: the ident that the page and the elements that take its style (Auto)
    /// draw with.
    /// </summary>
    public class StiDashboardStyle : StiBaseStyle
    {
        #region Properties
        public StiElementStyleIdent Ident { get; }

        /// <summary>
        /// The accent of the style (the band of its gallery tile): the selected back color of its controls.
        /// </summary>
        public Color TitleBackColor => StiControlElementStyle.Get(Ident).SelectedBackColor;
        #endregion

        #region Methods
        public override void GetStyleFromComponent(StiComponent component, StiStyleElements styleElements)
        {
        }

        /// <summary>
        /// A dashboard takes the style's ident.
        /// </summary>
        public override void SetStyleToComponent(StiComponent component)
        {
            var dashboard = component as IStiDashboard;
            if (dashboard != null)
                dashboard.Style = Ident;
        }

        /// <summary>
        /// Draws the tile of the style in a gallery: the back of its controls with a band of its accent.
        /// </summary>
        public void DrawStyleForGallery(Graphics g, Rectangle rect)
        {
            var colors = StiControlElementStyle.Get(Ident);
            using (var brush = new SolidBrush(colors.BackColor))
                g.FillRectangle(brush, rect);

            using (var brush = new SolidBrush(colors.SelectedBackColor))
                g.FillRectangle(brush, rect.X, rect.Y, rect.Width, System.Math.Max(1, rect.Height / 4));

            using (var pen = new Pen(colors.SeparatorColor))
                g.DrawRectangle(pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }
        #endregion

        public StiDashboardStyle(StiElementStyleIdent ident)
        {
            Ident = ident;
        }
    }
}
