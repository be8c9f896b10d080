using System;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Image;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Dashboard.Drawing.Atoms
{
    /// <summary>
    /// The image of an image element (its own image, else what its hyperlink gives) drawn in its place: stretched, or
    /// keeping its proportions at the element's alignment.
    /// </summary>
    public class StiImageAtom : StiElementAtom
    {
        #region Fields
        private object imageObject;
        private Image image;
        #endregion

        #region Methods
        /// <summary>
        /// The bytes of the element's image, or of its hyperlink's resource, variable, file or column; null for none.
        /// </summary>
        public object GetImageObject()
        {
            return imageObject;
        }

        public override void Render()
        {
            var element = Element as StiImageElement;
            imageObject = element?.Image;

            if (imageObject == null && !string.IsNullOrWhiteSpace(element?.ImageHyperlink))
                imageObject = StiHyperlinkProcessor.TryGetBytes(element.Report, element.ImageHyperlink, true, false);

            image = imageObject is byte[] bytes ? StiImageConverter.BytesToImage(bytes) : null;
        }

        public override void Paint(Graphics g)
        {
            if (image == null)
                return;

            g.DrawImage(image, GetLayout(Element as StiImageElement, Location, image.Size).ToRectangleF());
        }

        public override void Dispose()
        {
            image?.Dispose();
            image = null;
        }
        #endregion

        #region Methods.Static
        /// <summary>
        /// The place of an image of the size in the rectangle: the whole rectangle, or with the element's AspectRatio the
        /// image scaled to fit, at its alignment.
        /// </summary>
        public static RectangleD GetLayout(StiImageElement element, RectangleD rect, Size imageSize)
        {
            if (element == null || !element.AspectRatio || imageSize.Width <= 0 || imageSize.Height <= 0)
                return rect;

            var scale = Math.Min(rect.Width / imageSize.Width, rect.Height / imageSize.Height);
            var width = imageSize.Width * scale;
            var height = imageSize.Height * scale;

            var x = element.HorAlignment == StiHorAlignment.Left ? rect.X
                : element.HorAlignment == StiHorAlignment.Right ? rect.Right - width
                : rect.X + (rect.Width - width) / 2;

            var y = element.VertAlignment == StiVertAlignment.Top ? rect.Y
                : element.VertAlignment == StiVertAlignment.Bottom ? rect.Bottom - height
                : rect.Y + (rect.Height - height) / 2;

            return new RectangleD(x, y, width, height);
        }
        #endregion

        public StiImageAtom(IStiElement element, RectangleD location, StiDataTable dataTable)
            : base(element, location, dataTable)
        {
        }
    }
}
