namespace Stimulsoft.Base.Meters
{
    /// <summary>
    /// A measure column of a table element.
    /// </summary>
    public interface IStiMeasureColumn
    {
    }
}
