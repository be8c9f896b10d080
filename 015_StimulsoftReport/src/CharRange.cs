namespace Stimulsoft.Report
{
    /// <summary>
    /// A range of char values.
    /// </summary>
    public class CharRange : Range
    {
        #region Properties
        public char From { get; set; }

        public char To { get; set; }

        public override object FromObject
        {
            get => From;
            set => From = (char)StiReport.ChangeType(value, typeof(char), true);
        }

        public override object ToObject
        {
            get => To;
            set => To = (char)StiReport.ChangeType(value, typeof(char), true);
        }
        #endregion

        public CharRange()
        {
        }

        public CharRange(char from, char to)
        {
            this.From = from;
            this.To = to;
        }
    }
}
