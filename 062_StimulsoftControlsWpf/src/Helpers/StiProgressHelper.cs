/*
 * Builds and caches the small and large progress marker images, recoloured to the current UI theme
 * colour. Each getter loads the "Blue" theme bitmap, paints the theme's RGB onto every pixel that
 * is not fully transparent while keeping its alpha, converts the result for WPF and caches it. The
 * static constructor reads the colour and subscribes to ActualColorChanged, whose handler clears
 * both caches so the next call rebuilds them.
 */
namespace Stimulsoft.Controls.Wpf.Helpers
{
    internal static class StiProgressHelper
    {
        #region Fields
        /// <summary>
        /// Colour painted onto the markers. It is Transparent only until the static constructor
        /// replaces it.
        /// </summary>
        private static System.Drawing.Color currentSystemColor = System.Drawing.Color.Transparent;
        #endregion

        #region Fields
        private static System.Windows.Media.ImageSource image16;
        private static System.Windows.Media.ImageSource image64;
        #endregion

        #region Methods
        public static System.Windows.Media.ImageSource GetProgress16()
        {
            if (image16 != null)
                return image16;

            var image = Images.StiControlsWpfImages.ProgressMarker.GetByTheme("Blue");
            using(var bitmap = new System.Drawing.Bitmap(image.Stream))
            {
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                    {
                        var sourceColor = bitmap.GetPixel(x, y);
                        // For example, a pixel with alpha 128 keeps alpha 128 but takes the
                        // theme's red, green and blue. Pixels with alpha 0 stay untouched, so the
                        // marker keeps its shape and soft edges.
                        if (sourceColor.A > 0)
                            bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(sourceColor.A, currentSystemColor.R, currentSystemColor.G, currentSystemColor.B));
                    }

                // The helper deletes the GDI handle it passes to WPF. The result is cached in image16,
                // so this runs once per theme colour.
                image16 = StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bitmap);
                return image16;
            }
        }

        public static System.Windows.Media.ImageSource GetProgress64()
        {
            if (image64 != null)
                return image64;

            var image = Images.StiControlsWpfImages.BigProgressMarker.GetByTheme("Blue");
            using (var bitmap = new System.Drawing.Bitmap(image.Stream))
            {
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                    {
                        var sourceColor = bitmap.GetPixel(x, y);
                        if (sourceColor.A > 0)
                            bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(sourceColor.A, currentSystemColor.R, currentSystemColor.G, currentSystemColor.B));
                    }

                image64 = StiWpfControlsImageHelper.GetWpfBitmapImageFromImage(bitmap);
                return image64;
            }
        }
        #endregion

        #region Ctor
        static StiProgressHelper()
        {
            currentSystemColor = Base.Theme.StiUXTheme.ActualColor;
            Base.Theme.StiUXTheme.ActualColorChanged += StiUXTheme_ActualSystemColorChanged;
        }
        #endregion

        #region Events
        /// <summary>
        /// The caches are cleared before the colour is updated. The next GetProgress16 or
        /// GetProgress64 call rebuilds its image with the new colour.
        /// </summary>
        private static void StiUXTheme_ActualSystemColorChanged(object sender, System.EventArgs e)
        {
            image16 = null;
            image64 = null;

            currentSystemColor = Base.Theme.StiUXTheme.ActualColor;
        }
        #endregion
    }
}
