using System;
using System.Drawing;
using System.IO;

namespace Stimulsoft.Server
{
    public static class StiItemImageHelper
    {
        /// <summary>
        /// Returns null when there is no image or it cannot be decoded; decode errors are logged.
        /// </summary>
        public static Image GetImage(string itemKey)
        {
            var bytes = StiItemImages.Resource.Get(itemKey);
            if (bytes == null)
                return null;

            try
            {
                // Image.FromStream reads the stream lazily, so the stream is left open for the
                // lifetime of the image.
                var stream = new MemoryStream(bytes);
                return Image.FromStream(stream);
            }
            catch (Exception e)
            {
                StiLog.WriteException(e);
                return null;
            }
        }
    }
}
