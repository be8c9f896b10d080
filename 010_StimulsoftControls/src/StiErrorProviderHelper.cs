using System;
using System.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Makes the icon of an ErrorProvider (or of another control that takes only icons) from an image.
    /// </summary>
    public static class StiErrorProviderHelper
    {
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr handle);

        /// <summary>
        /// The icon of the image (the edit boxes' button icons take it so).
        /// </summary>
        public static Icon ToIcon(this Image image)
        {
            return GetIcon(image);
        }

        public static Icon GetIcon(Image image)
        {
            using (var bitmap = new Bitmap(image))
            {
                var handle = bitmap.GetHicon();
                try
                {
                    // The clone owns its own copy, so the handle made by GetHicon can be freed.
                    using (var icon = Icon.FromHandle(handle))
                        return (Icon)icon.Clone();
                }
                finally
                {
                    try
                    {
                        DestroyIcon(handle);
                    }
                    catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
                    {
                        // Without user32 (Mono) the icon handle is the runtime's own and needs no freeing.
                    }
                }
            }
        }
    }
}
