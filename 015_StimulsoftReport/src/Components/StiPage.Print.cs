using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// What a print provider keeps on a rendered page while it prints it: whether it was printed and
    /// which segment of a page split into several sheets is printed.
    /// </summary>
    public partial class StiPage
    {
        #region Properties
        /// <summary>
        /// Gets or sets whether the rendered page was printed in the current print job.
        /// </summary>
        [Browsable(false)]
        public bool IsPrinted { get; set; }

        /// <summary>
        /// Gets or sets the column (0-based) of the segment of the page that is printed.
        /// </summary>
        [Browsable(false)]
        public int CurrentWidthSegment { get; set; }

        /// <summary>
        /// Gets or sets the row (0-based) of the segment of the page that is printed.
        /// </summary>
        [Browsable(false)]
        public int CurrentHeightSegment { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Scales the places and sizes of all components of the page by the factors (the page's own
        /// size stays).
        /// </summary>
        public void ResizePage(double factorX, double factorY)
        {
            foreach (StiComponent comp in GetComponents())
            {
                comp.Left *= factorX;
                comp.Top *= factorY;
                comp.Width *= factorX;
                comp.Height *= factorY;
            }
        }

        /// <summary>
        /// Paints the page on the graphics.
        /// </summary>
        public void Paint(Graphics g)
        {
            Paint(new StiPaintEventArgs(g, RectangleD.Empty));
        }

        /// <summary>
        /// Returns a picture of the page fitted into a white bitmap of the size, keeping its
        /// proportions (the new report dialog shows templates so); the page is drawn as its report
        /// stands, in design or not.
        /// </summary>
        /// <summary>
        /// Returns a picture of the page whose longer side is <paramref name="size"/> pixels, keeping its proportions.
        /// </summary>
        public Bitmap GetThumbnail(int size)
        {
            return GetThumbnail(size, false);
        }

        public Bitmap GetThumbnail(int size, bool isDesignTime)
        {
            var pageWidth = Unit.ConvertToHInches(Width);
            var pageHeight = Unit.ConvertToHInches(Height);
            if (pageWidth <= 0 || pageHeight <= 0) return GetThumbnail(size, size, isDesignTime);

            var scale = size / Math.Max(pageWidth, pageHeight);
            return GetThumbnail((int)Math.Round(pageWidth * scale), (int)Math.Round(pageHeight * scale), isDesignTime);
        }

        /// <summary>
        /// The picture of the page (its longer side <paramref name="size"/> pixels) as PNG bytes.
        /// </summary>
        public byte[] GetThumbnailAsBytes(int size)
        {
            using (var bitmap = GetThumbnail(size))
                return Stimulsoft.Base.Drawing.StiImageConverter.ImageToBytes(bitmap);
        }

        /// <summary>
        /// Lifts every component out of the containers and bands of the page onto the page itself, at the place it
        /// holds on the page (a flat page, as the thumbnails of the server draw it).
        /// </summary>
        public void MoveComponentsToPage()
        {
            var comps = GetComponents();
            foreach (StiComponent comp in comps)
            {
                if (comp.Parent == this || comp.Parent == null) continue;

                var rect = comp.ComponentToPage(comp.ClientRectangle);
                comp.Parent.Components.Remove(comp);
                comp.ClientRectangle = rect;
                comp.Parent = this;
                Components.Add(comp);
            }
        }

        public Bitmap GetThumbnail(int width, int height)
        {
            return GetThumbnail(width, height, false);
        }

        public Bitmap GetThumbnail(int width, int height, bool isDesignTime)
        {
            var thumbnail = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            var pageWidth = Unit.ConvertToHInches(Width);
            var pageHeight = Unit.ConvertToHInches(Height);

            using (var g = Graphics.FromImage(thumbnail))
            {
                g.Clear(Color.White);
                if (pageWidth <= 0 || pageHeight <= 0) return thumbnail;

                var oldZoom = Zoom;
                try
                {
                    Zoom = 1;
                    var scale = (float)Math.Min(thumbnail.Width / pageWidth, thumbnail.Height / pageHeight);
                    g.TranslateTransform((float)(thumbnail.Width - pageWidth * scale) / 2, (float)(thumbnail.Height - pageHeight * scale) / 2);
                    g.ScaleTransform(scale, scale);
                    Paint(g);
                }
                finally
                {
                    Zoom = oldZoom;
                }
            }
            return thumbnail;
        }
        #endregion
    }
}
