using System;

namespace Stimulsoft.Dashboard.Viewer.Controls.RangeSelector
{
    /// <summary>
    /// The handle of the range selector's slider that the mouse holds: its start, its end, or both (the whole range moves).
    /// </summary>
    [Flags]
    public enum StiSliderDragHandle
    {
        None = 0,
        From = 1,
        To = 2,
        Both = 3
    }
}
