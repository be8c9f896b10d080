namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How a gauge element sets its minimum and maximum: from its values (Automatically).
    /// </summary>
    public enum StiGaugeRangeMode
    {
        Automatically
    }
}
