namespace Stimulsoft.Report
{
    /// <summary>
    /// A range of System.TimeSpan values.
    /// </summary>
    public class TimeSpanRange : Range
    {
        #region Properties
        /// <summary>
        /// Gets or sets the lower bound; null leaves the range open below.
        /// </summary>
        public System.TimeSpan? From { get; set; }

        /// <summary>
        /// Gets or sets the upper bound; null leaves the range open above.
        /// </summary>
        public System.TimeSpan? To { get; set; }

        public override object FromObject
        {
            get => From;
            set => From = value == null ? null : (System.TimeSpan?)StiReport.ChangeType(value, typeof(System.TimeSpan), true);
        }

        public override object ToObject
        {
            get => To;
            set => To = value == null ? null : (System.TimeSpan?)StiReport.ChangeType(value, typeof(System.TimeSpan), true);
        }
        #endregion

        public TimeSpanRange()
        {
        }

        public TimeSpanRange(System.TimeSpan? from, System.TimeSpan? to)
        {
            this.From = from;
            this.To = to;
        }
    }
}
