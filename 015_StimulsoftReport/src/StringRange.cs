namespace Stimulsoft.Report
{
    /// <summary>
    /// A range of string values.
    /// </summary>
    public class StringRange : Range
    {
        #region Properties
        public string From { get; set; }

        public string To { get; set; }

        public override object FromObject
        {
            get => From;
            set => From = value?.ToString();
        }

        public override object ToObject
        {
            get => To;
            set => To = value?.ToString();
        }
        #endregion

        public StringRange()
        {
        }

        public StringRange(string from, string to)
        {
            this.From = from;
            this.To = to;
        }
    }
}
