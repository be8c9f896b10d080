namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Four-side Margin of a dashboard element, in dashboard units; all zero is the default.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class StiMargin
    {
        #region Properties
        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }

        [System.ComponentModel.Browsable(false)]
        public bool IsDefault => Left == 0 && Top == 0 && Right == 0 && Bottom == 0;
        #endregion

        public StiMargin() : this(0)
        {
        }

        public StiMargin(double all) : this(all, all, all, all)
        {
        }

        public StiMargin(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
