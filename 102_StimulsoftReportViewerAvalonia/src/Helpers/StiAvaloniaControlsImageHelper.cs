using System.Drawing.Imaging;
using System.IO;
using Avalonia.Media.Imaging;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    /// <summary>
    /// Shows the engine's pictures (System.Drawing images) in Avalonia controls.
    /// </summary>
    internal static class StiAvaloniaControlsImageHelper
    {
        /// <summary>
        /// The picture as an Avalonia bitmap (through PNG); null for no picture.
        /// </summary>
        public static Bitmap GetBitmapImageFromImage(System.Drawing.Image image)
        {
            if (image == null)
                return null;

            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                return new Bitmap(stream);
            }
        }
    }
}
