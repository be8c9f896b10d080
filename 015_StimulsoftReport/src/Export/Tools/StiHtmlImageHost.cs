#region Using directives
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Gives the HTML exports the address of each image: by default a data URI in the image format
    /// of the settings, or the name of a file of the archive when the export packs one. A web
    /// control puts its own host in (images kept on the server).
    /// </summary>
    public class StiHtmlImageHost
    {
        #region Properties
        /// <summary>
        /// Gets the export whose images the host gives.
        /// </summary>
        protected StiHtmlExportService HtmlExport { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the address of the image.
        /// </summary>
        public virtual string GetImageString(Bitmap bmp)
        {
            var settings = HtmlExport?.Settings;
            var format = settings?.ImageFormat ?? ImageFormat.Png;
            var bytes = GetImageBytes(bmp, format, settings?.ImageQuality ?? 0.75f);
            var mimeType = GetMimeType(format);

            var fileName = HtmlExport?.AddImageFile(bytes, mimeType);
            return fileName ?? $"data:{mimeType};base64,{Convert.ToBase64String(bytes)}";
        }

        /// <summary>
        /// Returns the image encoded in the format (JPEG at the quality, from 0 to 1).
        /// </summary>
        internal static byte[] GetImageBytes(Bitmap bmp, ImageFormat format, float quality)
        {
            using (var stream = new MemoryStream())
            {
                if (format.Guid == ImageFormat.Jpeg.Guid)
                {
                    var encoder = ImageCodecInfo.GetImageEncoders().First(e => e.FormatID == ImageFormat.Jpeg.Guid);
                    var parameters = new EncoderParameters(1);
                    parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)Math.Max(0, Math.Min(100, quality * 100)));
                    bmp.Save(stream, encoder, parameters);
                }
                else
                {
                    bmp.Save(stream, format);
                }
                return stream.ToArray();
            }
        }

        internal static string GetMimeType(ImageFormat format)
        {
            if (format.Guid == ImageFormat.Jpeg.Guid) return "image/jpeg";
            if (format.Guid == ImageFormat.Gif.Guid) return "image/gif";
            if (format.Guid == ImageFormat.Bmp.Guid) return "image/bmp";
            return "image/png";
        }
        #endregion

        public StiHtmlImageHost(StiHtmlExportService htmlExport)
        {
            this.HtmlExport = htmlExport;
        }
    }
}
