namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// Which rows a top N keeps: none (all rows), the greatest (Top) or the least (Bottom) values.
    /// </summary>
    public enum StiDataTopNMode
    {
        None,

        Top,

        Bottom,
        /// <summary>The pivot table's name of Top: the first items counted from the top.</summary>
        UpCount = Top
    }
}
