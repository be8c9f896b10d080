namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Marks the signals of the monitor, which go to the monitor's listeners only.
    /// </summary>
    public interface IStiMonitorSignal
    {
    }
}
