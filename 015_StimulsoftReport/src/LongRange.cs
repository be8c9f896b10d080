namespace Stimulsoft.Report
{
    /// <summary>
    /// A range of long values.
    /// </summary>
    public class LongRange : Range
    {
        #region Properties
        public long From { get; set; }

        public long To { get; set; }

        public override object FromObject
        {
            get => From;
            set => From = (long)StiReport.ChangeType(value, typeof(long), true);
        }

        public override object ToObject
        {
            get => To;
            set => To = (long)StiReport.ChangeType(value, typeof(long), true);
        }
        #endregion

        public LongRange()
        {
        }

        public LongRange(long from, long to)
        {
            this.From = from;
            this.To = to;
        }
    }
}
