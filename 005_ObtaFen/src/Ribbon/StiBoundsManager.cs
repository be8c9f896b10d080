using System;
using System.Drawing;

namespace ObtaFen.Ribbon
{
    /// <summary>
    /// Draws the previews of the ribbon's margins menu: a page of the given width (at the scale of the widest page) with
    /// the rectangle that its margins leave.
    /// </summary>
    public class StiBoundsManager
    {
        #region Fields
        private const int PreviewWidth = 32;
        private const int PreviewHeight = 40;
        private readonly double maxWidth;
        private readonly double pageWidth;
        private StiBoundsAlignInfo window = new StiBoundsAlignInfo(0, 0, 0, 0);
        #endregion

        #region Properties
        public StiBoundsAlignment Alignment { get; set; }
        #endregion

        #region Methods
        public static int Round(double value) => (int)Math.Round(value);

        /// <summary>The margins that the next bitmap shows.</summary>
        public void SetWindowSize(StiBoundsAlignInfo info)
        {
            this.window = info ?? new StiBoundsAlignInfo(0, 0, 0, 0);
        }

        public Image GetBitmap()
        {
            var width = Alignment == StiBoundsAlignment.Pages && maxWidth > 0 ? Math.Max(8, (int)(PreviewWidth * Math.Min(1, pageWidth / maxWidth))) : PreviewWidth;
            var scale = width / pageWidth;

            var bitmap = new Bitmap(PreviewWidth, PreviewHeight);
            using (var g = Graphics.FromImage(bitmap))
            {
                var page = new Rectangle((PreviewWidth - width) / 2, 0, width - 1, PreviewHeight - 1);
                g.FillRectangle(Brushes.White, page);
                g.DrawRectangle(Pens.Gray, page);

                var left = (int)(window.Left * scale);
                var right = (int)(window.Right * scale);
                var top = (int)(window.Top * scale);
                var bottom = (int)(window.Bottom * scale);
                var inner = new Rectangle(page.X + left, page.Y + top, Math.Max(1, page.Width - left - right), Math.Max(1, page.Height - top - bottom));
                using (var pen = new Pen(Color.SteelBlue) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                    g.DrawRectangle(pen, inner);
            }
            return bitmap;
        }
        #endregion

        public StiBoundsManager(double maxWidth, double pageWidth)
        {
            this.maxWidth = maxWidth;
            this.pageWidth = pageWidth > 0 ? pageWidth : 1;
        }
    }
}
