using System;

namespace Stimulsoft.Controls.DesktopIntegration.ThumbnailButtons
{
    /// <summary>
    /// The parts of a thumbnail button the shell takes from ThumbButtonData.
    /// </summary>
    [Flags]
    internal enum ThumbButtonMask
    {
        Bitmap = 0x1,
        Icon = 0x2,
        Tooltip = 0x4,
        Flags = 0x8
    }
}
