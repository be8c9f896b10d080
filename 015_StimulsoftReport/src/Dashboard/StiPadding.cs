namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Four-side Padding of a dashboard element, in dashboard units; all zero is the default.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class StiPadding
    {
        #region Properties
        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }

        [System.ComponentModel.Browsable(false)]
        public bool IsDefault => Left == 0 && Top == 0 && Right == 0 && Bottom == 0;
        #endregion

        public StiPadding() : this(0)
        {
        }

        public StiPadding(double all) : this(all, all, all, all)
        {
        }

        public StiPadding(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
