using System;
using System.Drawing;
using System.Reflection;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Loads the images embedded in assemblies at the size asked and the scale of the user
    /// interface. A resource is named by its path and the suffix of its scale: "Path.png" at 100%,
    /// "Path_x1_5.png", "Path_x2.png", "Path_x3.png" and "Path_x4.png" for larger scales.
    /// </summary>
    public static class StiScaledImagesHelper
    {
        #region Fields
        /// <summary>
        /// The side of an image of the normal size at 100%, in pixels.
        /// </summary>
        private const int BaseSize = 16;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the image of the path at the size, scaled to the user interface. The resource of
        /// the nearest scale at or below the one needed is taken (else the 100% one) and resized
        /// when its scale differs. A missing image gives null when the caller asks for null (Null,
        /// ReturnsNull), so that it can try another path; otherwise, since the images do not ship
        /// with the program, a blank placeholder of the size.
        /// </summary>
        public static Image GetImage(Assembly assembly, string path, StiImageSize size, StiErrorProcessing errorProcessing = StiErrorProcessing.Exception)
        {
            var scale = GetSizeScale(size) * (float)StiScale.Factor;
            var resourceScale = GetResourceScale(scale);

            var stream = assembly?.GetManifestResourceStream($"{path}{GetSuffix(resourceScale)}.png");
            if (stream == null && resourceScale != 1f)
            {
                resourceScale = 1f;
                stream = assembly?.GetManifestResourceStream($"{path}.png");
            }

            if (stream == null)
            {
                if (errorProcessing == StiErrorProcessing.Null || errorProcessing == StiErrorProcessing.ReturnsNull)
                    return null;

                var side = Math.Max(1, (int)Math.Round(BaseSize * scale));
                return new Bitmap(side, side);
            }

            using (stream)
            using (var image = Image.FromStream(stream))
            {
                if (resourceScale == scale)
                    return new Bitmap(image);

                var factor = scale / resourceScale;
                return StiImageUtils.ResizeImage(image, (int)Math.Round(image.Width * factor), (int)Math.Round(image.Height * factor));
            }
        }

        /// <summary>
        /// Returns how many times the size is larger than the normal one.
        /// </summary>
        private static float GetSizeScale(StiImageSize size)
        {
            switch (size)
            {
                case StiImageSize.ExtraMedium:
                case StiImageSize.Bitmap20:
                    return 1.25f;

                case StiImageSize.OneHalf:
                case StiImageSize.Size24:
                case StiImageSize.Size24x24:
                case StiImageSize.Medium:
                case StiImageSize.Middle:
                    return 1.5f;

                case StiImageSize.Double:
                case StiImageSize.Size32:
                case StiImageSize.Size32x32:
                case StiImageSize.Large:
                    return 2f;

                case StiImageSize.Size36:
                    return 2.25f;

                case StiImageSize.Size48x48:
                    return 3f;

                case StiImageSize.Large2X:
                    return 4f;

                default:
                    return 1f;
            }
        }

        /// <summary>
        /// Returns the largest scale of the resources which is not above the scale.
        /// </summary>
        private static float GetResourceScale(float scale)
        {
            if (scale >= 4) return 4f;
            if (scale >= 3) return 3f;
            if (scale >= 2) return 2f;
            if (scale >= 1.5f) return 1.5f;
            return 1f;
        }

        private static string GetSuffix(float resourceScale)
        {
            if (resourceScale == 1f)
                return string.Empty;

            return resourceScale == 1.5f ? "_x1_5" : $"_x{(int)resourceScale}";
        }
        #endregion
    }
}
