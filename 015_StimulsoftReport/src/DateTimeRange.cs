namespace Stimulsoft.Report
{
    /// <summary>
    /// A range of System.DateTime values.
    /// </summary>
    public class DateTimeRange : Range
    {
        #region Properties
        /// <summary>
        /// Gets or sets the lower bound; null leaves the range open below.
        /// </summary>
        public System.DateTime? From { get; set; }

        /// <summary>
        /// Gets or sets the upper bound; null leaves the range open above.
        /// </summary>
        public System.DateTime? To { get; set; }

        /// <summary>
        /// Gets the lower bound, or the default date when the range is open below.
        /// </summary>
        public System.DateTime FromDate => From.GetValueOrDefault();

        /// <summary>
        /// Gets the upper bound, or the default date when the range is open above.
        /// </summary>
        public System.DateTime ToDate => To.GetValueOrDefault();

        public override object FromObject
        {
            get => From;
            set => From = value == null ? null : (System.DateTime?)StiReport.ChangeType(value, typeof(System.DateTime), true);
        }

        public override object ToObject
        {
            get => To;
            set => To = value == null ? null : (System.DateTime?)StiReport.ChangeType(value, typeof(System.DateTime), true);
        }
        #endregion

        public DateTimeRange()
        {
        }

        public DateTimeRange(System.DateTime? from, System.DateTime? to)
        {
            this.From = from;
            this.To = to;
        }
    }
}
