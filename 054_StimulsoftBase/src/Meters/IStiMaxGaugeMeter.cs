namespace Stimulsoft.Base.Meters
{
    /// <summary>
    /// The maximum meter of a gauge element.
    /// </summary>
    public interface IStiMaxGaugeMeter
    {
    }
}
