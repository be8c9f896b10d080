namespace Stimulsoft.Base.Meters
{
    /// <summary>
    /// The minimum meter of a gauge element.
    /// </summary>
    public interface IStiMinGaugeMeter
    {
    }
}
