namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// How a gauge of the second version gets the range of its scales: from its values (Auto) or from its Minimum
    /// and Maximum (Custom).
    /// </summary>
    public enum StiGaugeCalculationMode
    {
        Auto,
        Custom,
        /// <summary>The gauge element's name of Auto: the scale runs from the minimum to the maximum of the data.</summary>
        MinMax = Auto
    }
}
