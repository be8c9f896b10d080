using System;
using System.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Makes the icon of an ErrorProvider from an image, since ErrorProvider takes only icons.
    /// </summary>
    public static class StiErrorProviderHelper
    {
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr handle);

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
