namespace Stimulsoft.Base.Meters
{
    /// <summary>
    /// A meter whose values group the data (a dimension).
    /// </summary>
    public interface IStiDimensionMeter
    {
    }
}
