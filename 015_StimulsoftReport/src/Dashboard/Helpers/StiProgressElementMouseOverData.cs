namespace Stimulsoft.Report.Dashboard.Helpers
{
    /// <summary>
    /// The item of a progress element under the mouse.
    /// </summary>
    public class StiProgressElementMouseOverData
    {
        public decimal Value { get; set; }

        public string Series { get; set; }

        public decimal? Target { get; set; }
    }
}
