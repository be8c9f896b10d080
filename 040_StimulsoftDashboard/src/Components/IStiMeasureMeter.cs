namespace Stimulsoft.Dashboard.Components
{
    /// <summary>
    /// A meter whose values are aggregated over the groups of the data (a measure).
    /// </summary>
    public interface IStiMeasureMeter
    {
    }
}
