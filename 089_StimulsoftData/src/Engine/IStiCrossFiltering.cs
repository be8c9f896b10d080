namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// An element that filters the data of the other elements by its selection.
    /// </summary>
    public interface IStiCrossFiltering
    {
        /// <summary>
        /// True when the selections of the element filter the other elements of its dashboard.
        /// </summary>
        bool CrossFiltering { get; set; }
    }
}
