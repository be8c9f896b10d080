using System;
using System.Drawing.Imaging;
using System.IO;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Converts metafiles to and from base64 strings of their enhanced metafile bytes.
    /// </summary>
    public static class StiMetafileConverter
    {
        #region Methods
        public static string MetafileToString(Metafile metafile)
        {
            if (metafile == null)
                return null;

            using (var stream = new MemoryStream())
            {
                StiMetafileSaver.Save(stream, metafile);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        /// <summary>
        /// Draws the metafile of the bytes on a transparent image of the size and returns it as PNG bytes.
        /// </summary>
        public static byte[] MetafileToPngBytes(byte[] bytes, int width, int height)
        {
            if (bytes == null)
                return null;

            using (var metafile = new Metafile(new MemoryStream(bytes)))
            using (var bitmap = new System.Drawing.Bitmap(width, height))
            using (var stream = new MemoryStream())
            {
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                    g.DrawImage(metafile, 0, 0, width, height);

                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        public static Metafile StringToMetafile(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;

            return new Metafile(new MemoryStream(Convert.FromBase64String(str)));
        }
        #endregion
    }
}
