using System;
using System.Drawing;

namespace Stimulsoft.Dashboard.Drawing.Painters.PivotTable
{
    /// <summary>
    /// Carries the point, in container coordinates, where the tooltip of a pivot table cell is shown.
    /// </summary>
    public class StiPivotTableElementTooltipEventArgs : EventArgs
    {
        public Point Point { get; }

        public StiPivotTableElementTooltipEventArgs(Point point)
        {
            Point = point;
        }
    }
}
