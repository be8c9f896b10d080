namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// The item of a gauge element under the mouse.
    /// </summary>
    public class StiGaugeElementMouseOverData
    {
        public decimal Value { get; set; }

        public string Series { get; set; }

        public decimal? Target { get; set; }
    }
}
