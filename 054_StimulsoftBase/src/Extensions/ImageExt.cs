using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Stimulsoft.Base
{
    public static class ImageExt
    {
        /// <summary>
        /// Saves the image to the stream in the format. A metafile is drawn onto a bitmap of its size
        /// first, since GDI+ writes a metafile only as itself.
        /// </summary>
        public static void ConvertAndSave(this Image image, Stream stream, ImageFormat format)
        {
            if (image is Metafile)
            {
                using (var bitmap = new Bitmap(image.Width, image.Height))
                {
                    using (var g = Graphics.FromImage(bitmap))
                        g.DrawImage(image, 0, 0, image.Width, image.Height);

                    bitmap.Save(stream, format);
                }
            }
            else
            {
                image.Save(stream, format);
            }
        }
    }
}
