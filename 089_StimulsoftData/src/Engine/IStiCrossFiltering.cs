namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// An element that filters the data of the other elements by its selection.
    /// </summary>
    public interface IStiCrossFiltering
    {
    }
}
