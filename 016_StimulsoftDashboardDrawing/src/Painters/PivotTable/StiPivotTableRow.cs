/*
 * One row of a pivot table grid: its cells, owning container, vertical position and height, plus
 * visibility and even/odd flags used when laying out and painting rows.
 */
using System.Collections.Generic;

namespace Stimulsoft.Dashboard.Drawing.Painters.PivotTable
{
    public class StiPivotTableRow
    {
        internal StiPivotTableContainer Container { get; set; }

        internal List<StiPivotTableCell> Cells { get; set; } = new List<StiPivotTableCell>();

        public double Height { get; set; }

        public double Top { get; set; }

        public bool Visible { get; set; }

        public bool IsEven { get; set; }

        /// <summary>
        /// New rows start visible, while Top and IsEven keep their defaults until the caller
        /// assigns them.
        /// </summary>
        public StiPivotTableRow(StiPivotTableContainer container, double height)
        {
            Container = container;
            Height = height;
            Visible = true;
        }
    }
}
