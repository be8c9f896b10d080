namespace Stimulsoft.Base.Meters
{
    /// <summary>
    /// A meter that splits the data of an element into series.
    /// </summary>
    public interface IStiSeriesMeter
    {
    }
}
