namespace Stimulsoft.Report
{
    /// <summary>
    /// A range of System.Guid values.
    /// </summary>
    public class GuidRange : Range
    {
        #region Properties
        public System.Guid From { get; set; }

        public System.Guid To { get; set; }

        public override object FromObject
        {
            get => From;
            set => From = (System.Guid)StiReport.ChangeType(value, typeof(System.Guid), true);
        }

        public override object ToObject
        {
            get => To;
            set => To = (System.Guid)StiReport.ChangeType(value, typeof(System.Guid), true);
        }
        #endregion

        public GuidRange()
        {
        }

        public GuidRange(System.Guid from, System.Guid to)
        {
            this.From = from;
            this.To = to;
        }
    }
}
