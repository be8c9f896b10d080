using System;
using System.Drawing.Imaging;
using System.IO;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Writes a metafile as the Base64 text of its bytes, and reads it back.
    /// </summary>
    public static class StiMetafileConverter
    {
        public static string MetafileToString(Metafile metafile)
        {
            if (metafile == null) return null;

            using (var stream = new MemoryStream())
            {
                metafile.Save(stream, metafile.RawFormat);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static Metafile StringToMetafile(string str)
        {
            if (string.IsNullOrEmpty(str)) return null;

            return new Metafile(new MemoryStream(Convert.FromBase64String(str)));
        }
    }
}
