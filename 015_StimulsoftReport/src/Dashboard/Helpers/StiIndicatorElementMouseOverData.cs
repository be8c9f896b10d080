namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// The item of an indicator element under the mouse.
    /// </summary>
    public class StiIndicatorElementMouseOverData
    {
        public decimal Value { get; set; }

        public string Series { get; set; }

        public decimal? Target { get; set; }
    }
}
