#region Using
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
#endregion Using

namespace Stimulsoft.Report.Check
{
    /// <summary>
    /// Base class of the checks of a component. Its preview is a plan of the component's page in
    /// which the component is marked.
    /// </summary>
    public abstract class StiComponentCheck : StiCheck
    {
        #region Consts
        /// <summary>
        /// The longer side of the preview images, in pixels.
        /// </summary>
        private const int PreviewSize = 300;
        #endregion

        #region Properties.Override
        public override StiCheckObjectType ObjectType
        {
            get
            {
                return StiCheckObjectType.Component;
            }
        }

        public override bool PreviewVisible
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Methods.Override
        /// <summary>
        /// Draws the page of the component with the outlines of its components; the second image also
        /// fills the checked component. Both are null when the element is no component placed on a page.
        /// </summary>
        public override void CreatePreviewImage(out Image elementImage, out Image highlightedElementImage)
        {
            elementImage = null;
            highlightedElementImage = null;

            var component = Element as StiComponent;
            var page = component != null ? component.Page : null;
            if (page == null || component is StiPage) return;

            var unit = page.Unit;
            double pageWidth = unit.ConvertToHInches(page.PageWidth);
            double pageHeight = unit.ConvertToHInches(page.PageHeight);
            if (pageWidth <= 0 || pageHeight <= 0) return;

            double scale = PreviewSize / Math.Max(pageWidth, pageHeight);
            double marginLeft = unit.ConvertToHInches(page.Margins.Left);
            double marginTop = unit.ConvertToHInches(page.Margins.Top);

            elementImage = DrawPage(page, null, pageWidth, pageHeight, marginLeft, marginTop, scale);
            highlightedElementImage = DrawPage(page, component, pageWidth, pageHeight, marginLeft, marginTop, scale);
        }
        #endregion

        #region Methods
        private static Image DrawPage(StiPage page, StiComponent highlighted,
            double pageWidth, double pageHeight, double marginLeft, double marginTop, double scale)
        {
            var bitmap = new Bitmap(
                Math.Max(1, (int)Math.Round(pageWidth * scale)),
                Math.Max(1, (int)Math.Round(pageHeight * scale)));

            using (var g = Graphics.FromImage(bitmap))
            using (var pen = new Pen(Color.DarkGray))
            using (var markPen = new Pen(Color.Red, 2))
            using (var markBrush = new SolidBrush(Color.FromArgb(96, Color.Red)))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Color.White);
                g.DrawRectangle(pen, 0, 0, bitmap.Width - 1, bitmap.Height - 1);

                foreach (StiComponent comp in page.GetComponents())
                {
                    var rect = ToImage(comp.GetPaintRectangle(false, true), marginLeft, marginTop, scale);
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
                }

                if (highlighted != null)
                {
                    var rect = ToImage(highlighted.GetPaintRectangle(false, true), marginLeft, marginTop, scale);
                    g.FillRectangle(markBrush, rect);
                    g.DrawRectangle(markPen, rect.X, rect.Y, rect.Width, rect.Height);
                }
            }

            return bitmap;
        }

        private static RectangleF ToImage(RectangleD rect, double marginLeft, double marginTop, double scale)
        {
            return new RectangleF(
                (float)((rect.X + marginLeft) * scale),
                (float)((rect.Y + marginTop) * scale),
                (float)Math.Max(1, rect.Width * scale),
                (float)Math.Max(1, rect.Height * scale));
        }
        #endregion
    }
}
