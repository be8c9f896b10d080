namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.PivotTable
{
    /// <summary>
    /// One grid column (the WPF side of 016's): its width, its left offset from UpdateWidthAndHeight,
    /// and Visible false while it is inside a collapsed group.
    /// </summary>
    public class StiPivotTableColumn
    {
        #region Properties
        public int Width { get; set; }

        public int Left { get; set; }

        public bool Visible { get; set; }
        #endregion

        public StiPivotTableColumn(int width)
        {
            this.Width = width;
            this.Visible = true;
        }
    }
}
