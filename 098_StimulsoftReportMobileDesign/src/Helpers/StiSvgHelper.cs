using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// The picture of a component that the mobile designer's client shows on its page: an SVG document of the
    /// component's size at the zoom (in percent) holding the component as drawn by its painter, as an image of the format.
    /// </summary>
    internal static class StiSvgHelper
    {
        public static string SaveComponentToString(StiComponent component, ImageFormat imageFormat, float imageQuality, float zoom)
        {
            var scale = zoom / 100d;
            var rect = component.GetPaintRectangle(true, false);
            var width = Math.Max(1, (int)Math.Ceiling(rect.Width * scale));
            var height = Math.Max(1, (int)Math.Ceiling(rect.Height * scale));

            var report = component.Report;
            var oldZoom = report.Info.Zoom;
            using (var bitmap = new Bitmap(width, height))
            {
                try
                {
                    report.Info.Zoom = scale;
                    using (var g = Graphics.FromImage(bitmap))
                    {
                        g.TranslateTransform(-(float)(rect.X * scale), -(float)(rect.Y * scale));
                        var painter = StiPainter.GetPainter(component.GetType(), StiGuiMode.Gdi);
                        painter?.Paint(component, new StiPaintEventArgs(g, new RectangleD(rect.X * scale, rect.Y * scale, width, height)));
                    }
                }
                finally
                {
                    report.Info.Zoom = oldZoom;
                }

                string data;
                using (var stream = new MemoryStream())
                {
                    var codec = ImageCodecInfo.GetImageEncoders().FirstOrDefault(c => c.FormatID == imageFormat.Guid);
                    if (codec != null && imageFormat.Guid == ImageFormat.Jpeg.Guid)
                    {
                        var parameters = new EncoderParameters(1);
                        parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)(imageQuality * 100));
                        bitmap.Save(stream, codec, parameters);
                    }
                    else
                        bitmap.Save(stream, imageFormat);

                    data = Convert.ToBase64String(stream.ToArray());
                }

                var mimeType = imageFormat.Guid == ImageFormat.Jpeg.Guid ? "image/jpeg" : imageFormat.Guid == ImageFormat.Gif.Guid ? "image/gif" : "image/png";
                return $"<svg xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" width=\"{width}\" height=\"{height}\">" +
                       $"<image width=\"{width}\" height=\"{height}\" xlink:href=\"data:{mimeType};base64,{data}\" /></svg>";
            }
        }
    }
}
