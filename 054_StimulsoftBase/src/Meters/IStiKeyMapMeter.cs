namespace Stimulsoft.Base.Meters
{
    /// <summary>
    /// A meter of a region map element.
    /// </summary>
    public interface IStiKeyMapMeter
    {
    }
}
