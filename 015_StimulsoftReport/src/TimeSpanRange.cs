namespace Stimulsoft.Report
{
    /// <summary>
    /// A range of System.TimeSpan values.
    /// </summary>
    public class TimeSpanRange : Range
    {
        #region Properties
        public System.TimeSpan From { get; set; }

        public System.TimeSpan To { get; set; }

        public override object FromObject
        {
            get => From;
            set => From = (System.TimeSpan)StiReport.ChangeType(value, typeof(System.TimeSpan), true);
        }

        public override object ToObject
        {
            get => To;
            set => To = (System.TimeSpan)StiReport.ChangeType(value, typeof(System.TimeSpan), true);
        }
        #endregion

        public TimeSpanRange()
        {
        }

        public TimeSpanRange(System.TimeSpan from, System.TimeSpan to)
        {
            this.From = from;
            this.To = to;
        }
    }
}
