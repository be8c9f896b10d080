namespace Stimulsoft.Base.Context
{
    #region StiCloseFigureSegmentGeom
    /// <summary>
    /// Closes the figure of the path: a line back to its first point.
    /// </summary>
    public class StiCloseFigureSegmentGeom : StiSegmentGeom
    {
    }
    #endregion
}
