namespace Stimulsoft.Base.Meters
{
    /// <summary>
    /// An indicator column of a table element.
    /// </summary>
    public interface IStiIndicatorColumn
    {
    }
}
