namespace Stimulsoft.Report
{
    /// <summary>
    /// A range of float values.
    /// </summary>
    public class FloatRange : Range
    {
        #region Properties
        public float From { get; set; }

        public float To { get; set; }

        public override object FromObject
        {
            get => From;
            set => From = (float)StiReport.ChangeType(value, typeof(float), true);
        }

        public override object ToObject
        {
            get => To;
            set => To = (float)StiReport.ChangeType(value, typeof(float), true);
        }
        #endregion

        public FloatRange()
        {
        }

        public FloatRange(float from, float to)
        {
            this.From = from;
            this.To = to;
        }
    }
}
