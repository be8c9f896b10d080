namespace Stimulsoft.Report
{
    /// <summary>
    /// A range of short values.
    /// </summary>
    public class ShortRange : Range
    {
        #region Properties
        public short From { get; set; }

        public short To { get; set; }

        public override object FromObject
        {
            get => From;
            set => From = (short)StiReport.ChangeType(value, typeof(short), true);
        }

        public override object ToObject
        {
            get => To;
            set => To = (short)StiReport.ChangeType(value, typeof(short), true);
        }
        #endregion

        public ShortRange()
        {
        }

        public ShortRange(short from, short to)
        {
            this.From = from;
            this.To = to;
        }
    }
}
