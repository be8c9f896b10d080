/*
 * Holds one grid column's width, left offset and visibility; new columns start visible with Left
 * zero.
 */
namespace Stimulsoft.Dashboard.Drawing.Painters.PivotTable
{
    public class StiPivotTableColumn
    {
        public double Width { get; set; }
        public double Left { get; set; }
        public bool Visible { get; set; }

        public StiPivotTableColumn(double width)
        {
            Width = width;
            Visible = true;
        }
    }
}
