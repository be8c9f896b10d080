using System.IO;
using Avalonia;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    /// <summary>
    /// Gives the picture of an icon-set indicator: its custom picture, else the engine's picture of the icon
    /// (the embedded PNG named after the icon), else a blank 16 by 16 placeholder (no part holds the icon pictures).
    /// </summary>
    internal static class StiAvaloniaIconSetHelper
    {
        public static Bitmap GetIcon(StiIconSetIndicator indicator)
        {
            if (indicator.CustomIcon != null)
                return new Bitmap(new MemoryStream(indicator.CustomIcon));

            var stream = typeof(StiReport).Assembly.GetManifestResourceStream($"Stimulsoft.Report.Components.Indicators.Images.{indicator.Icon}.png");
            if (stream != null)
                using (stream) return new Bitmap(stream);

            return new WriteableBitmap(new PixelSize(16, 16), new Vector(96, 96), PixelFormat.Bgra8888, AlphaFormat.Premul);
        }
    }
}
