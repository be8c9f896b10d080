namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Defines a component that assigned to editabled series as parent.
    /// </summary>
    public interface IStiSeriesParent
    {
        #region Properties
        StiComponent Parent { get; }
        #endregion
    }
}
