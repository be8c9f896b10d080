namespace Stimulsoft.Report.Gauge
{
    /// <summary>
    /// How a gauge of the second version gets the range of its scales: from its values (Auto) or from its Minimum
    /// and Maximum (Custom).
    /// </summary>
    public enum StiGaugeCalculationMode
    {
        Auto,
        Custom
    }
}
