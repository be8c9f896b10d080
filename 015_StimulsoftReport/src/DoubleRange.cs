namespace Stimulsoft.Report
{
    /// <summary>
    /// A range of double values.
    /// </summary>
    public class DoubleRange : Range
    {
        #region Properties
        public double From { get; set; }

        public double To { get; set; }

        public override object FromObject
        {
            get => From;
            set => From = (double)StiReport.ChangeType(value, typeof(double), true);
        }

        public override object ToObject
        {
            get => To;
            set => To = (double)StiReport.ChangeType(value, typeof(double), true);
        }
        #endregion

        public DoubleRange()
        {
        }

        public DoubleRange(double from, double to)
        {
            this.From = from;
            this.To = to;
        }
    }
}
