/*
 * Flags naming the dragged slider handle; Both is From | To, 1 | 2 = 3.
 */
using System;

namespace Stimulsoft.Dashboard.Viewer.Wpf
{
    [Flags]
    public enum StiSliderDragHandle
    {
        None = 0,
        From = 1,
        To = 2,
        Both = 3
    }
}
