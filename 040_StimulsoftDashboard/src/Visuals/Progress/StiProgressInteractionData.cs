namespace Stimulsoft.Dashboard.Visuals.Progress
{
    /// <summary>
    /// The data of one drawn progress item that its tooltip and hyperlink show (Value, Series, Target).
    /// </summary>
    public class StiProgressInteractionData
    {
        public double Value { get; set; }

        public string SeriesText { get; set; }

        public decimal? Target { get; set; }
    }
}
