namespace Stimulsoft.Dashboard.Components
{
    /// <summary>
    /// The value meter of an element.
    /// </summary>
    public interface IStiValueMeter
    {
    }
}
