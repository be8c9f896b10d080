namespace Stimulsoft.Report
{
    /// <summary>
    /// A range of decimal values.
    /// </summary>
    public class DecimalRange : Range
    {
        #region Properties
        public decimal From { get; set; }

        public decimal To { get; set; }

        public override object FromObject
        {
            get => From;
            set => From = (decimal)StiReport.ChangeType(value, typeof(decimal), true);
        }

        public override object ToObject
        {
            get => To;
            set => To = (decimal)StiReport.ChangeType(value, typeof(decimal), true);
        }
        #endregion

        public DecimalRange()
        {
        }

        public DecimalRange(decimal from, decimal to)
        {
            this.From = from;
            this.To = to;
        }
    }
}
