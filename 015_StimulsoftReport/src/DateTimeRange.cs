namespace Stimulsoft.Report
{
    /// <summary>
    /// A range of System.DateTime values.
    /// </summary>
    public class DateTimeRange : Range
    {
        #region Properties
        public System.DateTime From { get; set; }

        public System.DateTime To { get; set; }

        public override object FromObject
        {
            get => From;
            set => From = (System.DateTime)StiReport.ChangeType(value, typeof(System.DateTime), true);
        }

        public override object ToObject
        {
            get => To;
            set => To = (System.DateTime)StiReport.ChangeType(value, typeof(System.DateTime), true);
        }
        #endregion

        public DateTimeRange()
        {
        }

        public DateTimeRange(System.DateTime from, System.DateTime to)
        {
            this.From = from;
            this.To = to;
        }
    }
}
