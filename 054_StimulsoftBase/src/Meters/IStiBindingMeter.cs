namespace Stimulsoft.Base.Meters
{
    /// <summary>
    /// A meter that binds an element to a data column.
    /// </summary>
    public interface IStiBindingMeter
    {
    }
}
