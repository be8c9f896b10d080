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

        public static Metafile StringToMetafile(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;

            return new Metafile(new MemoryStream(Convert.FromBase64String(str)));
        }
        #endregion
    }
}
