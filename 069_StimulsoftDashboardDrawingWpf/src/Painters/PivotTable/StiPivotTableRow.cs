/*
 * One horizontal band of pivot cells: its height, plus the Top offset and IsEven flag that the
 * container's layout assigns. Rows start out visible.
 */
using System.Collections.Generic;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.PivotTable
{
    public class StiPivotTableRow
    {
        #region Properties
        internal StiPivotTableContainer Container { get; set; }

        internal List<StiPivotTableCell> Cells { get; set; } = new List<StiPivotTableCell>();

        public int Height { get; set; }

        public int Top { get; set; }

        public bool Visible { get; set; }

        public bool IsEven { get; set; }
        #endregion
        public StiPivotTableRow(StiPivotTableContainer container, int height)
        {
            this.Container = container;
            this.Height = height;
            this.Visible = true;
        }
    }
}
