using Avalonia.Controls;
using Stimulsoft.Report.Viewer.Avalonia.Images;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    /// <summary>
    /// The icon of the viewer's windows; the program's icon is in no part, so it is a blank 32-pixel placeholder.
    /// </summary>
    public static class StiWindowIconHelper
    {
        private static WindowIcon icon;

        public static WindowIcon Get()
        {
            return icon ??= new WindowIcon(new StiAvaloniaScaleImage("WindowIcon", 32, 32).Bitmap);
        }
    }
}
