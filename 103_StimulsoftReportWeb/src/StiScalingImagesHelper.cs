using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The images of the web components for screens with a scale: an image resource drawn for a scale carries it in its
    /// name before the extension ("Open_x2.png" for 2, "Open_x1_5.png" for 1.5); where no resource of the asked scale
    /// exists, the plain image (or the largest drawn one) is scaled.
    /// </summary>
    public static class StiScalingImagesHelper
    {
        private static readonly Regex suffixRegex = new Regex(@"_x(\d+)(?:_(\d+))?(?=\.[^.]+$)");

        // Scales for which images may be drawn, the largest first.
        private static readonly double[] drawnScales = { 4, 3.5, 3, 2.5, 2, 1.75, 1.5, 1.25 };

        /// <summary>The scale suffix of a resource name ("_x2" of "Open_x2.png"), or an empty string.</summary>
        public static string GetScaleSuffixFromName(string name)
        {
            if (string.IsNullOrEmpty(name)) return string.Empty;
            var match = suffixRegex.Match(name);
            return match.Success ? match.Value : string.Empty;
        }

        /// <summary>The scale that a resource name carries (2 for "Open_x2.png"), or 1.</summary>
        public static double GetScaleFactorFromName(string name)
        {
            if (string.IsNullOrEmpty(name)) return 1;
            var match = suffixRegex.Match(name);
            if (!match.Success) return 1;

            var text = match.Groups[1].Value + (match.Groups[2].Success ? "." + match.Groups[2].Value : string.Empty);
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>The suffix of the images of a scale ("_x1_5" for 1.5, to two decimals); none at 1 or less.</summary>
        public static string GetScaleSuffix(double factor)
        {
            factor = Math.Round(factor, 2);
            if (factor <= 1) return string.Empty;
            return "_x" + factor.ToString("0.##", CultureInfo.InvariantCulture).Replace(".", "_");
        }

        /// <summary>
        /// The image "path + name + '.' + extension" at the scale: the resource drawn for that scale, else the nearest
        /// larger (or the largest) drawn one or the plain image, resized. A missing image is a blank one of the
        /// asked size (16 pixels at scale 1).
        /// </summary>
        public static Bitmap GetScalingImage(Assembly assembly, string path, string name, string extension, double scale)
        {
            var exact = LoadImage(assembly, path + name + GetScaleSuffix(scale) + "." + extension);
            if (exact != null) return exact;

            Bitmap source = null;
            double sourceScale = 1;
            foreach (var drawnScale in drawnScales)
            {
                if (drawnScale < scale && source != null) break;
                var image = LoadImage(assembly, path + name + GetScaleSuffix(drawnScale) + "." + extension);
                if (image == null) continue;
                if (source != null) source.Dispose();
                source = image;
                sourceScale = drawnScale;
            }
            if (source == null) source = LoadImage(assembly, path + name + "." + extension);

            if (source == null)
            {
                var size = Math.Max(1, (int)Math.Round(16 * scale));
                return new Bitmap(size, size);
            }

            var width = Math.Max(1, (int)Math.Round(source.Width / sourceScale * scale));
            var height = Math.Max(1, (int)Math.Round(source.Height / sourceScale * scale));
            var result = new Bitmap(width, height);
            using (var g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.DrawImage(source, 0, 0, width, height);
            }
            source.Dispose();
            return result;
        }

        private static Bitmap LoadImage(Assembly assembly, string resourceName)
        {
            var stream = assembly.GetManifestResourceStream(resourceName);
            if (stream == null) return null;
            using (stream)
            using (var image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
