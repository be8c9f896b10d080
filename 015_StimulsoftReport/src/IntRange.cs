namespace Stimulsoft.Report
{
    /// <summary>
    /// A range of int values.
    /// </summary>
    public class IntRange : Range
    {
        #region Properties
        public int From { get; set; }

        public int To { get; set; }

        public override object FromObject
        {
            get => From;
            set => From = (int)StiReport.ChangeType(value, typeof(int), true);
        }

        public override object ToObject
        {
            get => To;
            set => To = (int)StiReport.ChangeType(value, typeof(int), true);
        }
        #endregion

        public IntRange()
        {
        }

        public IntRange(int from, int to)
        {
            this.From = from;
            this.To = to;
        }
    }
}
