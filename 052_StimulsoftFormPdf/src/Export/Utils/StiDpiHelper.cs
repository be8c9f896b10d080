using System.Drawing;

namespace Stimulsoft.Form.Pdf.Export.Utils
{
    /// <summary>
    /// The scale of the graphics that texts are measured with against 96 dots an inch; sizes
    /// measured at another resolution are scaled back by it.
    /// </summary>
    internal static class StiDpiHelper
    {
        private static double? graphicsScale;

        internal static double GraphicsScale
        {
            get
            {
                if (graphicsScale == null)
                {
                    using (var bitmap = new Bitmap(1, 1))
                    using (var graphics = Graphics.FromImage(bitmap))
                    {
                        graphicsScale = graphics.DpiY / 96d;
                    }
                }
                return graphicsScale.Value;
            }
        }

        internal static bool NeedGraphicsScale => GraphicsScale != 1;

        internal static bool NeedFontScaling => NeedGraphicsScale;
    }
}
