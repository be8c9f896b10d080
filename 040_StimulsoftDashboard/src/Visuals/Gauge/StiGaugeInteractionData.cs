namespace Stimulsoft.Dashboard.Visuals.Gauge
{
    /// <summary>
    /// The data of one drawn gauge that its tooltip and hyperlink show (Value, Series, Target).
    /// </summary>
    public class StiGaugeInteractionData
    {
        public decimal Value { get; set; }

        public string SeriesText { get; set; }

        public decimal? Target { get; set; }
    }
}
