namespace Stimulsoft.Report
{
    /// <summary>
    /// A range of byte values.
    /// </summary>
    public class ByteRange : Range
    {
        #region Properties
        public byte From { get; set; }

        public byte To { get; set; }

        public override object FromObject
        {
            get => From;
            set => From = (byte)StiReport.ChangeType(value, typeof(byte), true);
        }

        public override object ToObject
        {
            get => To;
            set => To = (byte)StiReport.ChangeType(value, typeof(byte), true);
        }
        #endregion

        public ByteRange()
        {
        }

        public ByteRange(byte from, byte to)
        {
            this.From = from;
            this.To = to;
        }
    }
}
